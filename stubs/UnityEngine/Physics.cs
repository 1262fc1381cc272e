// Stand-in for the Unity engine (UnityEngine): plain physics. Rigidbodies move by their velocity,
// colliders (spheres and boxes) overlap, and triggers get OnTriggerEnter/OnTriggerExit. Written
// for this project's scripts; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Non-kinematic bodies move only by their velocity here, with no gravity, forces or collision
    /// response, unlike Unity, and sizes ignore any scale; each step's touching trigger pairs are
    /// compared with the previous step's to send enter and exit messages.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => go.GetComponentInParent<Rigidbody>();
        internal bool valido => !destruido && enabled && go.noMundo && go.activeInHierarchy;
        internal virtual float raioEnvolvente => 0.5f;
        internal Vector3 centroMundo => transform.TransformPoint(centroLocal);
        internal virtual Vector3 centroLocal => Vector3.zero;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
        internal override float raioEnvolvente => radius;
        internal override Vector3 centroLocal => center;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
        internal override float raioEnvolvente => size.magnitude * 0.5f;
        internal override Vector3 centroLocal => center;
    }

    /// <summary>
    /// A wheel only overlaps as a sphere of its radius in this stub; no suspension or wheel forces
    /// are simulated, unlike Unity's.
    /// </summary>
    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;
        internal override float raioEnvolvente => radius;
    }


    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 centerOfMass;
        public Vector3 velocity;
        public bool isKinematic;
    }

    /// <summary>
    /// Both joints are empty here and hold no bodies together, unlike Unity's.
    /// </summary>
    public class ConfigurableJoint : Component { }
    public class HingeJoint : Component { }

    public static class Physics
    {
        internal static readonly List<Collider> colisores = new List<Collider>();
        internal static readonly List<Rigidbody> corpos = new List<Rigidbody>();
        static HashSet<(Collider, Collider)> dentro = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// This value is only stored; nothing in this stub reads it, whereas in Unity it decides
        /// when transform changes reach the physics scene.
        /// </summary>
        public static bool autoSyncTransforms { get; set; } = true;


        internal static void Zera()
        {
            colisores.Clear();
            corpos.Clear();
            dentro.Clear();
            autoSyncTransforms = true;
        }

        internal static void Esquece(Collider c)
        {
            colisores.Remove(c);
            dentro.RemoveWhere(p => p.Item1 == c || p.Item2 == c);
        }

        /// <summary>Every enabled collider (triggers too) that touches the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            colisores.Where(c => c.valido && ToqueEsfera(c, position, radius)).ToArray();

        /// <summary>One physics step: bodies move by their velocity, then triggers are checked.</summary>
        internal static void Passo(float dt)
        {
            foreach (var rb in corpos.ToList())
                if (!rb.destruido && !rb.isKinematic && rb.go.noMundo && rb.go.activeInHierarchy && rb.velocity != Vector3.zero)
                    rb.transform.position += rb.velocity * dt;

            var agora = new HashSet<(Collider, Collider)>();
            var validos = colisores.Where(c => c.valido).ToList();
            foreach (var a in validos.Where(c => c.isTrigger))
            {
                foreach (var b in validos)
                {
                    if (a == b || a.go == b.go) continue;
                    if (b.isTrigger && agora.Contains((b, a))) continue;
                    // Only a pair in which one has a Rigidbody (on itself or a parent) gets the messages
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null ? rb == null : ra == rb) continue;
                    if (Tocam(a, b)) agora.Add((a, b));
                }
            }
            foreach (var p in agora.Where(p => !dentro.Contains(p) && !dentro.Contains((p.Item2, p.Item1))).ToList())
            {
                Avisa(p.Item1, p.Item2, "OnTriggerEnter");
                Avisa(p.Item2, p.Item1, "OnTriggerEnter");
            }
            foreach (var p in dentro.Where(p => !agora.Contains(p) && !agora.Contains((p.Item2, p.Item1))).ToList())
            {
                if (!p.Item1.valido || !p.Item2.valido) continue;
                Avisa(p.Item1, p.Item2, "OnTriggerExit");
                Avisa(p.Item2, p.Item1, "OnTriggerExit");
            }
            dentro = agora;
        }

        static void Avisa(Collider quem, Collider outro, string msg)
        {
            if (!quem.valido) return;
            Motor.EnviaMensagem(quem.go, msg, outro);
            var rb = quem.attachedRigidbody;
            if (rb != null && rb.go != quem.go) Motor.EnviaMensagem(rb.go, msg, outro);
        }

        static bool ToqueEsfera(Collider c, Vector3 p, float r)
        {
            if (c is BoxCollider b) return Vector3.Distance(PontoMaisProximo(b, p), p) <= r;
            return Vector3.Distance(c.centroMundo, p) <= r + c.raioEnvolvente;
        }

        static Vector3 PontoMaisProximo(BoxCollider b, Vector3 p)
        {
            Vector3 local = b.transform.InverseTransformPoint(p) - b.center;
            Vector3 h = b.size * 0.5f;
            var q = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
            return b.transform.TransformPoint(q + b.center);
        }

        static bool Tocam(Collider a, Collider b)
        {
            if (Vector3.Distance(a.centroMundo, b.centroMundo) > a.raioEnvolvente + b.raioEnvolvente) return false;
            if (a is BoxCollider ba && b is BoxCollider bb) return CaixasTocam(ba, bb);
            if (a is BoxCollider ca) return ToqueEsfera(ca, b.centroMundo, b.raioEnvolvente);
            if (b is BoxCollider cb) return ToqueEsfera(cb, a.centroMundo, a.raioEnvolvente);
            return true;
        }

        /// <summary>Separating-axis test of two oriented boxes.</summary>
        static bool CaixasTocam(BoxCollider a, BoxCollider b)
        {
            Vector3[] ea = Eixos(a.transform.rotation), eb = Eixos(b.transform.rotation);
            Vector3 ha = a.size * 0.5f, hb = b.size * 0.5f;
            Vector3 d = b.centroMundo - a.centroMundo;
            var eixos = new List<Vector3>(ea);
            eixos.AddRange(eb);
            foreach (var x in ea) foreach (var y in eb) eixos.Add(Vector3.Cross(x, y));
            foreach (var e in eixos)
            {
                if (e.sqrMagnitude < 1e-8f) continue;
                Vector3 n = e.normalized;
                float pa = ha.x * Math.Abs(Vector3.Dot(ea[0], n)) + ha.y * Math.Abs(Vector3.Dot(ea[1], n)) + ha.z * Math.Abs(Vector3.Dot(ea[2], n));
                float pb = hb.x * Math.Abs(Vector3.Dot(eb[0], n)) + hb.y * Math.Abs(Vector3.Dot(eb[1], n)) + hb.z * Math.Abs(Vector3.Dot(eb[2], n));
                if (Math.Abs(Vector3.Dot(d, n)) > pa + pb) return false;
            }
            return true;
        }

        static Vector3[] Eixos(Quaternion r) => new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
    }
}
