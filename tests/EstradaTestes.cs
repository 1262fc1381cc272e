/*
 * Checks the road demo scene. Its three road objects are joined into a chain, and the shared
 * points sit at the same place. The joined road's mesh starts at that point. The follower object
 * drives along both roads at a steady speed and then stops at the end.
 */
using RoadMaker;
using UnityEngine;
using Xunit;

/// <summary>The road demo (RuntimeDemo, FollowRoad) and the RoadMaker stand-in.</summary>
public class EstradaTestes : Base
{
    /// <summary>
    /// Compares two positions within a distance tolerance and puts both values in the failure
    /// message.
    /// </summary>
    static void Perto(Vector3 esperado, Vector3 visto, float erro = 0.01f) => Assert.True(Vector3.Distance(esperado, visto) < erro, $"{esperado} != {visto}");

    [Fact]
    public void DemoJuntaTresObjetosEMoveOPontoJunto()
    {
        Abre(0);
        Assert.Equal(3, Object.FindObjectsOfType<RoadMakerObject>().Length);
        var cruzamento = Object.FindObjectOfType<Intersection>();
        // The chain is traced back from the intersection: intersection, then road 2, then road 1.
        var estrada2 = (Road)cruzamento.endJoinedRoadObject;
        var estrada1 = (Road)estrada2.startJoinedRoadObject;
        Assert.Same(estrada2, estrada1.endJoinedRoadObject);
        Assert.Same(cruzamento, estrada2.endJoinedRoadObject);
        // Road 1's last point and road 2's first point are the same joined point.
        Perto(new Vector3(40, 0, 0), estrada1.Points[3].position);
        Perto(new Vector3(40, 0, 0), estrada2.Points[0].position);
        Perto(new Vector3(160, 5, 100), cruzamento.Points[3].position);
        // Road 2's mesh starts at the joined point, 10 to the left and 5 to the right.
        var v = estrada2.GetComponent<MeshFilter>().mesh.vertices;
        Assert.Equal(10f, Vector3.Distance(new Vector3(40, 0, 0), estrada2.transform.TransformPoint(v[0])), 3);
        Assert.Equal(5f, Vector3.Distance(new Vector3(40, 0, 0), estrada2.transform.TransformPoint(v[1])), 3);
    }

    [Fact]
    public void SeguidorVaiDaEstrada1ParaAEstrada2EParaNoFim()
    {
        Abre(0);
        var seguidor = GameObject.Find("FollowRoadDemo").transform;
        EngineHost.Roda(1);
        // At 25 m a second, one second of frames puts it near x 25; the range allows for the frame
        // step.
        Assert.InRange(seguidor.position.x, 24f, 26.5f);
        Assert.Equal(0f, seguidor.position.z);
        // Half the frame time: still 25 m a second.
        EngineHost.PassoFrame = 0.01f;
        EngineHost.Roda(0.4f);
        // After 0.4 s more at 25 m a second, about 10 m further, it is near x 35.
        Assert.InRange(seguidor.position.x, 34f, 36.5f);
        EngineHost.Roda(1.6f);
        // Leaving the straight line along x shows it has turned onto road 2.
        Assert.True(seguidor.position.z > 10f);
        EngineHost.Roda(7);
        Perto(new Vector3(160, 5, 100), seguidor.position, 0.6f);
        var fim = seguidor.position;
        EngineHost.Roda(1);
        // Once at the end it no longer moves.
        Assert.Equal(fim, seguidor.position);
    }
}
