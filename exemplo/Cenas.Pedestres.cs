using UnityEngine;

/// <summary>
/// Pedestrians and cyclists: their prefabs in the traffic controller's pools, a sidewalk path of
/// WaiPointPeds with a spawner, a ped spawn point and a short path of PedsCYVEVIAWayPoint.
/// </summary>
public static partial class Cenas
{
    static partial void MontaPedestres()
    {
        var controle = GameObject.Find("Trafego").GetComponent<MEPAI_Traffic_System_Controller>();
        // Prefabs stay switched off: the pool gives them their waypoint before OnEnable.
        var ped = EngineHost.NovoPrefab("Pedestre");
        ped.tag = "CYVEVIAPeds";
        ped.AddComponent<Animator>();
        ped.AddComponent<SkinnedMeshRenderer>();
        EngineHost.Filho(ped, "Roupa").AddComponent<SkinnedMeshRenderer>();
        var corpo = ped.AddComponent<SphereCollider>();
        corpo.isTrigger = true;
        corpo.radius = 0.3f;
        // The crossing's trigger reaches the ped through this body
        ped.AddComponent<Rigidbody>().isKinematic = true;
        ped.AddComponent<PedsCYVEVIASegueWayPointSoPedestre>();
        ped.SetActive(false);
        var ciclista = EngineHost.NovoPrefab("Ciclista");
        ciclista.AddComponent<MeshRenderer>();
        var bike = ciclista.AddComponent<PedsCYVEVIASegueWayPointCiclista>();
        bike.roda1 = EngineHost.Filho(ciclista, "Roda1").transform;
        bike.roda2 = EngineHost.Filho(ciclista, "Roda2").transform;
        ciclista.SetActive(false);
        controle.prefabsPeds = new[] { ped };
        controle.prefabsCiclistas = new[] { ciclista };

        // The sidewalk at z = 24: S0 (spawner) → S1, which branches to X1 → X2 (end), else → S2 → S3 (end).
        var s1 = PontoPeds("S1", -28, 24, PontoPeds("S2", -24, 24, PontoPeds("S3", -20, 24, null)));
        s1.altWayPoint = PontoPeds("X1", -28, 27, PontoPeds("X2", -24, 27, null)).transform;
        PontoPeds("S0", -32, 24, s1).isSpawner = true;
        var spawn = new GameObject("SpawnPed").AddComponent<CYVEVIASpawnPED>();
        spawn.transform.position = new Vector3(-34, 0, 22);
        spawn.proximoPathProAI = s1.transform;

        // A crossing made of PedsCYVEVIAWayPoint: Q0 hands peds on to Q1, the end.
        var q1 = PontoTravessia("Q1", 12.5f, null);
        PontoTravessia("Q0", 12, q1.transform);
    }

    static WaiPointPeds PontoPeds(string nome, float x, float z, WaiPointPeds proximo)
    {
        var wp = new GameObject(nome).AddComponent<WaiPointPeds>();
        wp.transform.position = new Vector3(x, 0, z);
        wp.nextWayPoint = proximo ? proximo.transform : null;
        return wp;
    }

    static PedsCYVEVIAWayPoint PontoTravessia(string nome, float x, Transform proximo)
    {
        var wp = new GameObject(nome).AddComponent<PedsCYVEVIAWayPoint>();
        wp.transform.position = new Vector3(x, 0, 24);
        wp.nextWayPoint = proximo;
        var gatilho = wp.gameObject.AddComponent<SphereCollider>();
        gatilho.isTrigger = true;
        gatilho.radius = 1;
        return wp;
    }
}
