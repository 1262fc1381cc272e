// Stand-in for Edy's Vehicle Physics (namespace EVP), which cannot be had here. Written from this
// project's callers: the input reads the arrows as the bus's state allows, and the controller
// moves the bus plainly by setting its Rigidbody's velocity along the bus's forward axis and
// turning it while it moves.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        /// <summary>From the input: accelerate -1..1 (negative backwards), brake 0..1, steer -1..1
        /// (right positive), hand brake 0 or 1.</summary>
        public float throttleInput, brakeInput, steerInput, handbrakeInput;
        /// <summary>Top speed in m/s, acceleration and braking in m/s², degrees turned per metre at full steer.</summary>
        public float maxSpeed = 20f, aceleracao = 3f, frenagem = 8f, giroPorMetro = 3f;
        Rigidbody corpo;

        void Awake()
        {
            corpo = GetComponent<Rigidbody>();
        }

        void FixedUpdate()
        {
            if (corpo == null) return;
            float v = Vector3.Dot(corpo.velocity, transform.forward);
            transform.Rotate(0, steerInput * giroPorMetro * v * Time.deltaTime, 0);
            v += throttleInput * aceleracao * Time.deltaTime;
            v = Mathf.MoveTowards(v, 0f, brakeInput * frenagem * Time.deltaTime);
            if (handbrakeInput > 0) v = 0;
            corpo.velocity = transform.forward * Mathf.Clamp(v, -maxSpeed, maxSpeed);
        }
    }

    public class VehicleStandardInputCyvevia : MonoBehaviour
    {
        public VehicleController target;
        /// <summary>Handed in by the bus: engine on, gear (0 neutral, 1 drive, 2 reverse), hand brake.</summary>
        public bool motorLigado = true, freioDeMao;
        public int marcha = 1;

        void Awake()
        {
            if (target == null) target = GetComponent<VehicleController>();
        }

        void Update()
        {
            if (target == null) return;
            float tracao = !motorLigado ? 0f : marcha == 1 ? 1f : marcha == 2 ? -1f : 0f;
            target.throttleInput = Input.GetKey(KeyCode.UpArrow) ? tracao : 0f;
            target.brakeInput = Input.GetKey(KeyCode.DownArrow) ? 1f : 0f;
            target.steerInput = (Input.GetKey(KeyCode.RightArrow) ? 1f : 0f) - (Input.GetKey(KeyCode.LeftArrow) ? 1f : 0f);
            target.handbrakeInput = freioDeMao ? 1f : 0f;
        }
    }

    public class VehicleAudioCyvevia : MonoBehaviour { }
}
