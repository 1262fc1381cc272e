// Stand-in for the RoadMaker package, which cannot be had here: only the members that
// src/RuntimeDemo.cs and src/FollowRoad.cs call. The curve and the joins are real; the meshes are
// plain (a strip along the curve) and the terrain is left as it is.
using System.Collections.Generic;
using UnityEngine;

namespace RoadMaker
{
    public enum BendAxis { X, Y, Z }

    /// <summary>What roads and intersections share: control points with widths, the Bezier curve
    /// they define, joins to points of other objects and the mesh.</summary>
    public class RoadMakerObject : MonoBehaviour
    {
        public RoadMakerObject endJoinedRoadObject, startJoinedRoadObject;
        public Transform[] Points = new Transform[0];
        public int PointCount => Points.Length;
        float[] esquerda, direita;
        readonly List<(int meu, RoadMakerObject outro, int dele)> juntas = new List<(int, RoadMakerObject, int)>();

        /// <summary>Makes the control points (children "Point i") at these offsets, 5 wide each side.</summary>
        internal void CriaPontos(Vector3[] desvios)
        {
            Points = new Transform[desvios.Length];
            esquerda = new float[desvios.Length];
            direita = new float[desvios.Length];
            for (int i = 0; i < desvios.Length; i++)
            {
                Points[i] = new GameObject("Point " + i).transform;
                Points[i].SetParent(transform);
                Points[i].position = transform.position + desvios[i];
                esquerda[i] = direita[i] = 5f;
            }
        }

        /// <summary>Moves a point; the points joined to it move with it.</summary>
        public void SetPointPosition(int index, Vector3 position)
        {
            Points[index].position = position;
            foreach (var j in juntas)
                if (j.meu == index && j.outro.Points[j.dele].position != position) j.outro.SetPointPosition(j.dele, position);
        }

        public void SetPointLeftWidth(int index, float width) => esquerda[index] = width;
        public void SetPointRightWidth(int index, float width) => direita[index] = width;

        /// <summary>The point at t (0 to 1) of the Bezier curve whose control points are Points (de Casteljau).</summary>
        public Vector3 GetBezierPointPosition(float t)
        {
            t = Mathf.Clamp01(t);
            var p = new Vector3[PointCount];
            for (int i = 0; i < p.Length; i++) p[i] = Points[i].position;
            for (int n = p.Length - 1; n > 0; n--)
                for (int i = 0; i < n; i++) p[i] = Vector3.LerpUnclamped(p[i], p[i + 1], t);
            return p[0];
        }

        /// <summary>Joins my point to the other's point: mine moves onto it, and a join of a first or
        /// last point makes each the other's start or end joined object.</summary>
        public void JoinRoadMakerObjectToPoint(int myPoint, int otherPoint, RoadMakerObject other)
        {
            juntas.Add((myPoint, other, otherPoint));
            other.juntas.Add((otherPoint, this, myPoint));
            Marca(myPoint, other);
            other.Marca(otherPoint, this);
            SetPointPosition(myPoint, other.Points[otherPoint].position);
        }

        void Marca(int ponto, RoadMakerObject outro)
        {
            if (ponto == 0) startJoinedRoadObject = outro;
            if (ponto == PointCount - 1) endJoinedRoadObject = outro;
        }

        /// <summary>Rebuilds my mesh and the meshes of the objects joined to me.</summary>
        public void GenerateJoinedMeshs()
        {
            GeraMalha();
            foreach (var j in juntas) j.outro.GeraMalha();
        }

        /// <summary>A strip along the curve, its widths taken between the control points' widths.</summary>
        internal void GeraMalha()
        {
            const int partes = 16;
            var v = new Vector3[2 * (partes + 1)];
            var tri = new int[6 * partes];
            for (int k = 0; k <= partes; k++)
            {
                float t = (float)k / partes, f = t * (PointCount - 1);
                int i = Mathf.Min((int)f, PointCount - 2);
                Vector3 p = GetBezierPointPosition(t);
                Vector3 lado = Vector3.Cross(Vector3.up, GetBezierPointPosition(t + .01f) - GetBezierPointPosition(t - .01f)).normalized;
                v[2 * k] = transform.InverseTransformPoint(p - lado * Mathf.Lerp(esquerda[i], esquerda[i + 1], f - i));
                v[2 * k + 1] = transform.InverseTransformPoint(p + lado * Mathf.Lerp(direita[i], direita[i + 1], f - i));
                if (k < partes) new[] { 2 * k, 2 * k + 2, 2 * k + 1, 2 * k + 1, 2 * k + 2, 2 * k + 3 }.CopyTo(tri, 6 * k);
            }
            var malha = GetComponent<MeshFilter>().mesh;
            malha.Clear();
            malha.vertices = v;
            malha.triangles = tri;
        }
    }

    public class Road : RoadMakerObject { }
    public class Intersection : RoadMakerObject { }

    /// <summary>Copies of a mesh, turned about an axis, laid along a road.</summary>
    public class MeshBender : MonoBehaviour
    {
        public Mesh baseMesh;
        public int repetitions = 1;
        public BendAxis meshRotationAxis;
        public float meshRotation;
        public Vector2 bendCrossSection;
        public Road JoinedRoad;

        /// <summary>Rebuilds my mesh: repetitions copies of baseMesh, spread along JoinedRoad's curve if any.</summary>
        public void UpdateMeshs()
        {
            var giro = Quaternion.Euler(meshRotationAxis == BendAxis.X ? meshRotation : 0, meshRotationAxis == BendAxis.Y ? meshRotation : 0, meshRotationAxis == BendAxis.Z ? meshRotation : 0);
            var v = new List<Vector3>();
            var tri = new List<int>();
            for (int k = 0; baseMesh != null && k < repetitions; k++)
            {
                Vector3 lugar = JoinedRoad == null ? Vector3.zero : transform.InverseTransformPoint(JoinedRoad.GetBezierPointPosition((k + .5f) / repetitions));
                foreach (int i in baseMesh.triangles) tri.Add(v.Count + i);
                foreach (var p in baseMesh.vertices) v.Add(lugar + giro * p);
            }
            var malha = GetComponent<MeshFilter>().mesh;
            malha.vertices = v.ToArray();
            malha.triangles = tri.ToArray();
        }

        public void SetMaterial(Material material) => GetComponent<MeshRenderer>().sharedMaterial = material;
    }

    /// <summary>Makes road objects at run time: a GameObject with a mesh, a renderer and the component.</summary>
    public static class RuntimeRoadObjectGenerator
    {
        static GameObject Novo<T>(string nome, Vector3 position, out T componente) where T : Component
        {
            var g = new GameObject(nome);
            g.transform.position = position;
            g.AddComponent<MeshFilter>();
            g.AddComponent<MeshRenderer>();
            componente = g.AddComponent<T>();
            return g;
        }

        /// <summary>A road of 4 points, 20 apart along +x.</summary>
        public static GameObject GenerateNewRoad(Vector3 position, out Road road)
        {
            var g = Novo("Road", position, out road);
            road.CriaPontos(new[] { Vector3.zero, new Vector3(20, 0, 0), new Vector3(40, 0, 0), new Vector3(60, 0, 0) });
            road.GeraMalha();
            return g;
        }

        /// <summary>An intersection of 4 arms, 10 from its middle.</summary>
        public static GameObject GenerateNewIntersection(Vector3 position, out Intersection intersection)
        {
            var g = Novo("Intersection", position, out intersection);
            intersection.CriaPontos(new[] { Vector3.forward * 10, Vector3.right * 10, Vector3.back * 10, Vector3.left * 10 });
            intersection.GeraMalha();
            return g;
        }

        public static GameObject GenerateNewMeshBender(Vector3 position, out MeshBender bender) => Novo("MeshBender", position, out bender);
    }

    public static class TerrainDeformer
    {
        /// <summary>Shaping the terrain is the renderer's work: the terrain stays as it is.</summary>
        public static void ConformToRoadMakerObjectSmooth(Terrain terrain, float a, float b, float c) { }
    }
}
