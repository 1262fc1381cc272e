/*
 * Builds a small road network at startup: two roads and an intersection are created at fixed
 * positions, given materials and joined, then individual points are edited and each edited object
 * regenerates its joined meshes. A guardrail mesh bender is then configured and attached to the
 * second road, the first road is handed to the follower component, and the terrain is conformed to
 * the roads only when regenerateTerrain is set.
 */
using UnityEngine;
using RoadMaker;
public class RuntimeDemo : MonoBehaviour {

    public Terrain terrain;

    public Material intersectionMaterial;
    public Material roadMaterial;
    public Material guardrailMaterial;

    public Mesh guardrailMesh;

    public FollowRoad followRoadDemo;

    public bool regenerateTerrain;

    void Start()
    {
        Road genericRoad1;
        Road genericRoad2;
        Intersection genericIntersection;

        GameObject genericRoad1Object = RuntimeRoadObjectGenerator.GenerateNewRoad(Vector3.zero, out genericRoad1);
        GameObject genericRoad2Object = RuntimeRoadObjectGenerator.GenerateNewRoad(new Vector3(100, 5, 100), out genericRoad2);
        GameObject genericIntersectionObject = RuntimeRoadObjectGenerator.GenerateNewIntersection(new Vector3(200, 10, 80), out genericIntersection);

        genericRoad1Object.GetComponent<MeshRenderer>().sharedMaterial = roadMaterial;
        genericRoad2Object.GetComponent<MeshRenderer>().sharedMaterial = roadMaterial;
        genericIntersectionObject.GetComponent<MeshRenderer>().sharedMaterial = intersectionMaterial;

        genericRoad2.JoinRoadMakerObjectToPoint(0, genericRoad1.PointCount - 1, genericRoad1);
        genericIntersection.JoinRoadMakerObjectToPoint(3, genericRoad2.PointCount - 1, genericRoad2);

        // Moves the first road's last point 20 units along negative x and keeps its y and z, so a
        // point at (50, 0, 0) would end up at (30, 0, 0).
        genericRoad1.SetPointPosition(genericRoad1.PointCount - 1, new Vector3(genericRoad1.Points[genericRoad1.PointCount - 1].position.x - 20,
                                                                          genericRoad1.Points[genericRoad1.PointCount - 1].position.y,
                                                                          genericRoad1.Points[genericRoad1.PointCount - 1].position.z));
        genericRoad1.GenerateJoinedMeshs();

        genericRoad2.SetPointLeftWidth(0, 10);
        genericRoad2.GenerateJoinedMeshs();

        genericIntersection.SetPointRightWidth(3, 8);
        genericIntersection.GenerateJoinedMeshs();

        MeshBender guardrailObject;

        // The out parameter receives the MeshBender component, and the returned GameObject is not
        // kept.
        RuntimeRoadObjectGenerator.GenerateNewMeshBender(Vector3.zero, out guardrailObject);

        guardrailObject.baseMesh = guardrailMesh;
        guardrailObject.repetitions = 5;
        guardrailObject.meshRotationAxis = BendAxis.Y;
        guardrailObject.meshRotation = 270;
        guardrailObject.bendCrossSection = new Vector2(.5f, .05f);
        guardrailObject.UpdateMeshs();
        guardrailObject.SetMaterial(guardrailMaterial);
        guardrailObject.JoinedRoad = genericRoad2;

        // The follower starts at the first road and moves on through each road's
        // endJoinedRoadObject when it passes the end of a curve.
        followRoadDemo.StartFollow(genericRoad1);
        if (regenerateTerrain) TerrainDeformer.ConformToRoadMakerObjectSmooth(terrain, 40, 5, 0);
    }
}
