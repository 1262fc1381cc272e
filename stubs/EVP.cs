// Stand-in for Edy's Vehicle Physics (namespace EVP), which cannot be had here. Written from this
// project's callers: the input reads the Up and Down arrows, and the controller moves the bus
// plainly by setting its Rigidbody's velocity along the bus's forward axis.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        /// <summary>0..1 from the input: accelerate and brake.</summary>
        public float throttleInput, brakeInput;
        /// <summary>Top speed in m/s, acceleration and braking in m/s².</summary>
        public float maxSpeed = 20f, aceleracao = 3f, frenagem = 8f;
        Rigidbody corpo;

        void Awake()
        {
            corpo = GetComponent<Rigidbody>();
        }

        void FixedUpdate()
        {
            if (corpo == null) return;
            float v = Vector3.Dot(corpo.velocity, transform.forward);
            v += throttleInput * aceleracao * Time.deltaTime;
            v = Mathf.MoveTowards(v, 0f, brakeInput * frenagem * Time.deltaTime);
            corpo.velocity = transform.forward * Mathf.Clamp(v, 0f, maxSpeed);
        }
    }

    public class VehicleStandardInputCyvevia : MonoBehaviour
    {
        public VehicleController target;

        void Awake()
        {
            if (target == null) target = GetComponent<VehicleController>();
        }

        void Update()
        {
            if (target == null) return;
            target.throttleInput = Input.GetKey(KeyCode.UpArrow) ? 1f : 0f;
            target.brakeInput = Input.GetKey(KeyCode.DownArrow) ? 1f : 0f;
        }
    }

    public class VehicleAudioCyvevia : MonoBehaviour { }
}
