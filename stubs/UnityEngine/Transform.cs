// Stand-in for the Unity engine (UnityEngine): Transform. Position and rotation through the parent
// chain; no scale. Written for this project's scripts; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Local position and rotation are kept, and world values are derived through the parent chain
    /// with no scale at all, unlike Unity, where scale also enters each step.
    /// </summary>
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform pai;
        [NonSerialized] internal readonly List<Transform> filhos = new List<Transform>();
        internal Vector3 posLocal;
        internal Quaternion rotLocal = Quaternion.identity;

        public Vector3 localPosition { get => posLocal; set => posLocal = value; }
        public Quaternion localRotation { get => rotLocal; set => rotLocal = value; }

        public Vector3 position
        {
            get => pai == null ? posLocal : pai.position + pai.rotation * posLocal;
            set => posLocal = pai == null ? value : Quaternion.Inverse(pai.rotation) * (value - pai.position);
        }

        public Quaternion rotation
        {
            get => pai == null ? rotLocal : pai.rotation * rotLocal;
            set => rotLocal = pai == null ? value : Quaternion.Inverse(pai.rotation) * value;
        }

        public Vector3 localEulerAngles { get => rotLocal.eulerAngles; set => rotLocal = Quaternion.Euler(value); }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Transform parent { get => pai; set => SetParent(value); }

        public Transform root
        {
            get
            {
                var t = this;
                while (t.pai != null) t = t.pai;
                return t;
            }
        }


        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == pai) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool antes = go.activeInHierarchy;
            bool noMundoAntes = go.noMundo;
            var cenaAntes = go.cena;
            if (pai != null) pai.filhos.Remove(this);
            pai = p;
            if (p != null) p.filhos.Add(this);
            else go.cenaRaiz = cenaAntes;
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            Motor.MudouPai(go, antes, noMundoAntes);
        }

        /// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string n)
        {
            Transform atual = this;
            foreach (var parte in n.Split('/'))
            {
                Transform achado = null;
                foreach (var f in atual.filhos)
                {
                    if (!f.destruido && f.go.name == parte) { achado = f; break; }
                }
                if (achado == null) return null;
                atual = achado;
            }
            return atual;
        }


        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.pai) if (t == p) return true;
            return false;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) =>
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) rotLocal = rotLocal * q;
            else rotation = q * rotation;
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir);
        }

        /// <summary>
        /// Only rotation and offset map the point here; in Unity the object's scale would also
        /// multiply it.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + rotation * p;
        public Vector3 InverseTransformPoint(Vector3 p) => Quaternion.Inverse(rotation) * (p - position);

        public IEnumerator GetEnumerator() => new List<Transform>(filhos).GetEnumerator();
    }
}
