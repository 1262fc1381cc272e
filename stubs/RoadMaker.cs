// Stand-in for the RoadMaker package, which cannot be had here: declarations of the members that
// src/RuntimeDemo.cs and src/FollowRoad.cs call. Their work comes with the road-demo issue.
using UnityEngine;

namespace RoadMaker
{
    public enum BendAxis { X, Y, Z }

    public class RoadMakerObject : MonoBehaviour
    {
        public RoadMakerObject endJoinedRoadObject, startJoinedRoadObject;
        public Transform[] Points = new Transform[0];
        public int PointCount => Points.Length;
        public void SetPointPosition(int index, Vector3 position) { }
        public void SetPointLeftWidth(int index, float width) { }
        public void SetPointRightWidth(int index, float width) { }
        public Vector3 GetBezierPointPosition(float t) => Vector3.zero;
        public void JoinRoadMakerObjectToPoint(int myPoint, int otherPoint, RoadMakerObject other) { }
        public void GenerateJoinedMeshs() { }
    }

    public class Road : RoadMakerObject { }
    public class Intersection : RoadMakerObject { }

    public class MeshBender : MonoBehaviour
    {
        public Mesh baseMesh;
        public int repetitions = 1;
        public BendAxis meshRotationAxis;
        public float meshRotation;
        public Vector2 bendCrossSection;
        public Road JoinedRoad;
        public void UpdateMeshs() { }
        public void SetMaterial(Material material) { }
    }

    public static class RuntimeRoadObjectGenerator
    {
        public static GameObject GenerateNewRoad(Vector3 position, out Road road) { road = null; return null; }
        public static GameObject GenerateNewIntersection(Vector3 position, out Intersection intersection) { intersection = null; return null; }
        public static GameObject GenerateNewMeshBender(Vector3 position, out MeshBender bender) { bender = null; return null; }
    }

    public static class TerrainDeformer
    {
        public static void ConformToRoadMakerObjectSmooth(Terrain terrain, float a, float b, float c) { }
    }
}
