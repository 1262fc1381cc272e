using System.Linq;
using UnityEngine;

/// <summary>
/// Road traffic: the controller with a car and a bus prefab, the road's waypoints and spawners,
/// a blocker zone, a train with two trailers, a parked train and an automatic bus spawner.
/// </summary>
public static partial class Cenas
{
    static partial void MontaTrafego()
    {
        var controle = new GameObject("Trafego").AddComponent<MEPAI_Traffic_System_Controller>();
        var onibusAI = VeiculoAI("OnibusAI", 6, 10);
        controle.prefabsCarros = new[] { VeiculoAI("Carro", 2.5f, 12) };
        controle.prefabsOnibus = new[] { onibusAI };

        // The road runs east at z = 30: A0 (spawner) → A1 → A2, which branches left to C0 (left
        // blinker) → C1 (end), else → A3 (half speed) → A4, an end over the start B0 of B0 → B1.
        var b1 = PontoRua("B1", 130, 30, null);
        PontoRua("B0", 100.5f, 30, b1).ehInicio = true;
        var a4 = PontoRua("A4", 100, 30, null);
        a4.ehFinal = true;
        var a3 = PontoRua("A3", 60, 30, a4);
        a3.aplicarMultiplicadorVelocidade = true;
        a3.multiplicadorVelocidade = 0.5f;
        var c0 = PontoRua("C0", -10, 60, PontoRua("C1", -10, 120, null));
        c0.leftBlinker = true;
        var a2 = PontoRua("A2", -20, 30, a3);
        a2.altWayPoint = c0.transform;
        var a1 = PontoRua("A1", -100, 30, a2);
        var a0 = PontoRua("A0", -160, 30, a1);
        a0.isSpawner = true;
        PontoRua("OnibusCustom", -200, 30, a0).isCustomSpawner = true;

        var leste = Quaternion.LookRotation(Vector3.right);
        var spawn = new GameObject("SpawnCarro").AddComponent<CYVEVIASpawnCar>();
        spawn.transform.position = new Vector3(-130, 0, 30);
        spawn.transform.rotation = leste;
        spawn.proximoPathProAI = a1.transform;
        var spawnBus = new GameObject("SpawnOnibus").AddComponent<CYVEVIASpawnCarCustom>();
        spawnBus.transform.position = new Vector3(-70, 0, 30);
        spawnBus.transform.rotation = leste;
        spawnBus.proximoPathProAI = a2.transform;

        // A bus bay north of the road: the player's bus inside it raises a barrier across the lane.
        var zona = new GameObject("ZonaRespeito");
        zona.transform.position = new Vector3(60, 0, 42);
        var gatilho = zona.AddComponent<BoxCollider>();
        gatilho.isTrigger = true;
        gatilho.size = new Vector3(12, 4, 8);
        var bloqueios = new GameObject("Bloqueios");
        bloqueios.transform.position = new Vector3(50, 0, 30);
        bloqueios.AddComponent<BoxCollider>().size = new Vector3(1, 3, 8);
        bloqueios.SetActive(false);
        zona.AddComponent<respeitoBusJogador>().objBloqueios = bloqueios;

        // The train loops on rails south of the camera; the trailers ride along until they detach.
        var r0 = PontoRua("R0", -100, -60, null);
        var r3 = PontoRua("R3", -100, -100, r0);
        r0.nextWayPoint = PontoRua("R1", 100, -60, PontoRua("R2", 100, -100, r3)).transform;
        var trem = VeiculoAI("Trem", 6, 10, false);
        trem.transform.position = r0.transform.position;
        trem.transform.rotation = leste;
        var tremAI = trem.GetComponent<NovoAI_SegueWaypoint>();
        tremAI.waypoint = r0.nextWayPoint;
        var frente = trem.transform;
        for (int i = 1; i <= 2; i++)
        {
            var vagao = EngineHost.Filho(trem, "Vagao" + i);
            vagao.transform.localPosition = new Vector3(0, 0, -12 * i);
            var trailer = vagao.AddComponent<CyveviaTremTrailer>();
            trailer.vagaoDaFrente = frente;
            trailer.scriptDoVagaoDaFrente = tremAI;
            trailer.Wheels = new[] { EngineHost.Filho(vagao, "Roda").transform };
            vagao.AddComponent<AudioSource>();
            trailer.somParado = SomAI("tremParado");
            trailer.somAndando = SomAI("tremAndando");
            trailer.objLuzFreio = LuzAI(vagao, "LuzFreio");
            frente = vagao.transform;
        }

        var parado = new GameObject("TremParado");
        parado.transform.position = new Vector3(0, 0, -75);
        var sorteio = parado.AddComponent<CyveviaTremParadoRandom>();
        sorteio.chanceDeAparecerEm100 = 50;
        sorteio.objPraAtivar = EngineHost.Filho(parado, "VagoesParados");
        sorteio.objPraAtivar.AddComponent<MeshRenderer>();

        // The bus terminal's spawn marker stands inside the bus station, 10 m past its entrance.
        var rodoviaria = new GameObject("Rodoviaria");
        rodoviaria.transform.position = new Vector3(-40, 0, 40);
        var terminal = EngineHost.Filho(rodoviaria, "TerminalOnibus");
        terminal.transform.localPosition = new Vector3(0, 0, 10);
        terminal.AddComponent<MeshRenderer>();
        terminal.AddComponent<CYVEVIASpawnBusAUTOMATICO>().carrosPraSpawn = onibusAI;
    }

    /// <summary>A road waypoint at (x, 0, z) leading to proximo.</summary>
    static WaiPointCYVEVIA PontoRua(string nome, float x, float z, WaiPointCYVEVIA proximo)
    {
        var wp = new GameObject(nome).AddComponent<WaiPointCYVEVIA>();
        wp.transform.position = new Vector3(x, 0, z);
        wp.nextWayPoint = proximo ? proximo.transform : null;
        return wp;
    }

    /// <summary>An AI vehicle (a prefab unless said otherwise): solid body, rigidbody, sound, four
    /// wheels, headlights, brake light and blinkers.</summary>
    static GameObject VeiculoAI(string nome, float meioComprimento, float velocidade, bool prefab = true)
    {
        var v = prefab ? EngineHost.NovoPrefab(nome) : new GameObject(nome);
        v.tag = "AIBus";
        v.AddComponent<MeshRenderer>();
        var corpo = v.AddComponent<BoxCollider>();
        corpo.size = new Vector3(2, 2, meioComprimento * 2);
        corpo.center = Vector3.up;
        v.AddComponent<Rigidbody>().mass = 1500;
        v.AddComponent<AudioSource>();
        var ai = v.AddComponent<NovoAI_SegueWaypoint>();
        ai.meioComprimento = meioComprimento;
        ai.topSpeed = velocidade;
        ai.somParado = SomAI(nome + "Parado");
        ai.somAndando = SomAI(nome + "Andando");
        ai.Wheels = new[] { "RodaFE", "RodaFD", "RodaTE", "RodaTD" }.Select(r => EngineHost.Filho(v, r).transform).ToArray();
        ai.objLuzFarol = LuzAI(v, "Farol");
        ai.objLuzFreio = LuzAI(v, "LuzFreio");
        ai.objLuzSetaD = LuzAI(v, "SetaD");
        ai.objLuzSetaE = LuzAI(v, "SetaE");
        return v;
    }

    static GameObject LuzAI(GameObject pai, string nome)
    {
        var luz = EngineHost.Filho(pai, nome);
        luz.AddComponent<Light>();
        luz.SetActive(false);
        return luz;
    }

    static AudioClip SomAI(string nome) => AudioClip.Create(nome, 44100 * 2, 1, 44100, false);
}
