using UnityEngine;

public static partial class Cenas
{
    /// <summary>The road demo: RuntimeDemo with blank materials and guardrail mesh, and the object
    /// that follows the roads it builds.</summary>
    static partial void MontaDemoEstrada()
    {
        var demo = new GameObject("RoadDemo").AddComponent<RuntimeDemo>();
        demo.roadMaterial = new Material(Shader.Find("Standard")) { name = "Road" };
        demo.intersectionMaterial = new Material(Shader.Find("Standard")) { name = "Intersection" };
        demo.guardrailMaterial = new Material(Shader.Find("Standard")) { name = "Guardrail" };
        demo.guardrailMesh = new Mesh { name = "Guardrail" };
        demo.followRoadDemo = new GameObject("FollowRoadDemo").AddComponent<FollowRoad>();
        demo.followRoadDemo.speed = 25f;
    }
}
