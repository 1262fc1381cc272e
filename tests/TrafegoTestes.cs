/*
 * Tests for the road traffic controller, here called T, and its AI vehicles, trains and spawners,
 * run against the scene opened with Abre(0). Time moves forward one frame at a time with
 * EngineHost.Frame, or for a number of seconds with EngineHost.Roda. Each test then checks T's
 * static counters and limits, or the state of the vehicles and their lights. The helpers find a
 * newly spawned car by comparing the set of AIs before and after the spawn. Keys are sent through
 * EngineHost, and the EngineHost.Pressiona and EngineHost.Solta calls hold and release Shift for
 * the keys that follow.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using T = MEPAI_Traffic_System_Controller;

/// <summary>Road traffic, its spawners, the AI vehicle and the trains.</summary>
public class TrafegoTestes : Base
{
    public TrafegoTestes()
    {
        // xUnit makes a new instance for every test, so these static settings are reset before
        // each one, including the detection flag that some tests turn off.
        CyveviaCanvasPC.consoleAtivo = false;
        T.MEPAI_MelhorDetecaoDoPlayer = true;
    }

    /// <summary>A car from the controller at pos, heading east to the waypoint named proximo.</summary>
    static NovoAI_SegueWaypoint Carro(Vector3 pos, string proximo)
    {
        // Single throws unless the spawn call added exactly one AI, which keeps a car from a
        // spawner in the same call from being taken by mistake.
        var antes = AIs;
        T.CYVEVIASpawnCarroAgora(pos, Quaternion.LookRotation(Vector3.right), GameObject.Find(proximo).transform);
        return AIs.Except(antes).Single();
    }

    /// <summary>The controller's own cars and buses (named after their line).</summary>
    static int Contados() => AIs.Count(a => a.name == "Carro(Clone)" || a.name == "TESTE");

    /// <summary>
    /// Each read is a fresh query, so destroyed vehicles drop out and the result is a snapshot
    /// taken at that moment.
    /// </summary>
    static NovoAI_SegueWaypoint[] AIs => Object.FindObjectsOfType<NovoAI_SegueWaypoint>();

    static Vector3 Em(string nome) => GameObject.Find(nome).transform.position;

    [Fact]
    public void CarrosNascemSoNoAnelENuncaPassamDoLimite()
    {
        // Stored before the scene opens, and the loop below checks that currentCars reaches 6 but
        // never goes above it.
        PlayerPrefs.SetInt("maxCars", 6);
        Abre(0);
        Vector3 camera = MEPCONTROL.transformCamera.position;
        // One spawn point too close to the camera, one too far: neither may spawn any more.
        GameObject.Find("SpawnCarro").transform.position = camera + new Vector3(-30, 0, 30);
        // Seen from the camera, the first point is about 42 units away (√(30²+30²)) and A0 about
        // 301.5 units away (√(300²+30²)). Both lie outside the 60–250 band checked below.
        GameObject.Find("A0").transform.position = camera + new Vector3(-300, 0, 30);
        // HashSet.Add returns true only for an AI not yet seen, so Where(vistos.Add) yields each
        // new AI once and records it at the same time.
        var vistos = AIs.ToHashSet();
        int novos = 0, maior = 0;
        for (int i = 0; i < 1000; i++)
        {
            EngineHost.Frame();
            Assert.InRange(T.currentCars, 0, 6);
            maior = Mathf.Max(maior, T.currentCars);
            // The terminal's second bus comes at its own spot, out of the ring.
            foreach (var ai in AIs.Where(a => a.name != "OnibusAI(Clone)").Where(vistos.Add))
            {
                Assert.InRange(Vector3.Distance(ai.transform.position, camera), 60f, 250f);
                novos++;
            }
        }
        Assert.True(novos > 0);
        // Reaching exactly 6 shows the cap is actually filled, and is not just respected by
        // spawning too few cars.
        Assert.Equal(6, maior);
    }

    [Fact]
    public void LimiteZeroTiraOsPontosDeSpawn()
    {
        foreach (var limite in new[] { "maxCars", "maxBuses", "maxPeds" }) PlayerPrefs.SetInt(limite, 0);
        Abre(0);
        EngineHost.Roda(6);
        // With all three limits at 0, the spawn points, Q0 included, must be gone after 6 seconds.
        foreach (var ponto in new[] { "SpawnCarro", "SpawnOnibus", "SpawnPed", "Q0" }) Assert.Null(GameObject.Find(ponto));
        Assert.Equal(0, T.currentCars + T.currentPeds + Contados());
    }

    [Fact]
    public void CarroSegueOsWaypointsAteOFimESai()
    {
        Abre(0);
        EngineHost.Roda(3.1f);
        var carro = Carro(Em("A3"), "A4");
        // A4 ends its path over B0, the start of the next one: the car goes on to B1.
        EngineHost.Roda(5);
        Assert.Equal("B1", carro.waypoint.name);
        EngineHost.Roda(3);
        // Unity's bool conversion is false for a destroyed object, so this checks that the car
        // removed itself after its path ended.
        Assert.False(carro);
        // The counter must match the live cars, so leaving the road also lowered currentCars.
        Assert.Equal(Contados(), T.currentCars);
    }

    [Fact]
    public void CarroLePiscaEMultiplicadorDoWaypoint()
    {
        Abre(0);
        var vira = Carro(Em("A2"), "C0");
        var lento = Carro(new Vector3(0, 0, 30), "A3");
        var setaE = new HashSet<bool>();
        for (int i = 0; i < 100; i++)
        {
            EngineHost.Frame();
            setaE.Add(vira.objLuzSetaE.activeSelf);
            Assert.False(vira.objLuzSetaD.activeSelf || lento.objLuzSetaE.activeSelf);
        }
        // Both true and false showed up over the 100 frames, so the left indicator was blinking
        // and not just switched on.
        Assert.Equal(2, setaE.Count);
        EngineHost.Roda(2);
        // An exact float match, so the speed must settle on half of topSpeed and not just come
        // close to it.
        Assert.Equal(lento.topSpeed * 0.5f, lento.currentSpeed);
        Assert.False(lento.objLuzFreio.activeSelf || lento.objLuzFarol.activeSelf);
        MEPCONTROL.TahChovendo = true;
        EngineHost.Frame();
        // Rain must turn the headlights on within a single frame.
        Assert.True(lento.objLuzFarol.activeSelf);
    }

    [Fact]
    public void CarroQueEntraNaColisaoDoOnibusBateEFica()
    {
        Abre(0);
        Vector3 lugar = GameObject.Find("Onibus").transform.position;
        var carro = Carro(lugar, "A1");
        EngineHost.Roda(1);
        Assert.Equal(0, carro.currentSpeed);
        // Unity's Vector3 == allows a tiny tolerance, so any real movement after the crash fails
        // this check.
        Assert.True(carro.transform.position == lugar);
    }

    [Fact]
    public void CarroParaAtrasDoBloqueioEDoOnibusDoJogadorESegueDepois()
    {
        Abre(0);
        // A Player-tagged collider with no Rigidbody sets off no trigger
        var semCorpo = new GameObject("SemCorpo") { tag = "Player" };
        semCorpo.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        semCorpo.transform.position = Em("ZonaRespeito");
        EngineHost.Frame();
        // Nothing triggered, so the barrier stays off.
        Assert.False(Acha<respeitoBusJogador>("ZonaRespeito").objBloqueios.activeSelf);
        Object.Destroy(semCorpo);
        var onibus = GameObject.Find("Onibus").transform;
        onibus.position = Em("ZonaRespeito");
        var carro = Carro(new Vector3(30, 0, 30), "A3");
        EngineHost.Roda(6);
        Assert.Equal(0, carro.currentSpeed);
        // Blocked by the bus in the zone, the car must stop within x 44–48.
        Assert.InRange(carro.transform.position.x, 44f, 48f);
        Assert.True(carro.objLuzFreio.activeSelf);

        // Out of the bay, the barrier drops; the bus stands lengthwise just off the lane ahead,
        // where only the better detection (the front corners) sees it.
        onibus.rotation = Quaternion.LookRotation(Vector3.right);
        onibus.position = new Vector3(carro.transform.position.x + 12, 0, 32.6f);
        EngineHost.Roda(3);
        Assert.Equal(0, carro.currentSpeed);
        // The bus is placed 12 units ahead of the stopped car, and x offsets of 6 and 2.5 are
        // applied to the two positions. A result between 1 and 3.5 means the car stopped close
        // behind the bus at its side.
        Assert.InRange(onibus.position.x - 6 - (carro.transform.position.x + 2.5f), 1f, 3.5f);
        T.MEPAI_MelhorDetecaoDoPlayer = false;
        EngineHost.Roda(2);
        // With the better detection off, the car starts again, which shows that only that
        // detection was holding it back.
        Assert.True(carro.currentSpeed > 5);
    }

    [Fact]
    public void BatidaDoOnibusDoJogadorParaOCarroComPiscaAlerta()
    {
        Abre(0);
        var carro = Carro(new Vector3(-10, 0, 30), "A3");
        EngineHost.Roda(1);
        // The player's bus runs over it and drives off.
        var onibus = GameObject.Find("Onibus").transform;
        var volta = onibus.position;
        // The bus sits on the car for one frame only, so the hit comes from a single frame of
        // contact.
        onibus.position = carro.transform.position;
        EngineHost.Frame();
        onibus.position = volta;
        var parado = carro.transform.position;
        var piscas = new HashSet<bool>();
        for (int i = 0; i < 150; i++)
        {
            EngineHost.Frame();
            // Both indicators match on every frame, so they flash together as hazard lights.
            Assert.Equal(carro.objLuzSetaD.activeSelf, carro.objLuzSetaE.activeSelf);
            piscas.Add(carro.objLuzSetaD.activeSelf);
        }
        Assert.Equal(parado, carro.transform.position);
        Assert.Equal(2, piscas.Count);
    }

    [Fact]
    public void TeclasMudamOsLimitesETiramOsCarros()
    {
        Abre(0);
        EngineHost.Tecla(KeyCode.Alpha6);
        Assert.Equal(31, T.maxCars);
        EngineHost.Tecla(KeyCode.Pause);
        Assert.False(T.MEPAI_MelhorDetecaoDoPlayer);
        EngineHost.Pressiona(KeyCode.LeftShift);
        EngineHost.Tecla(KeyCode.Alpha6);
        // Holding Shift makes the step 100, so 31 becomes 131.
        Assert.Equal(131, T.maxCars);
        EngineHost.Tecla(KeyCode.Alpha7);
        EngineHost.Tecla(KeyCode.Alpha7);
        // Two Shift+7 presses take 131 to 0 and not to -69, so the limit stops at 0.
        Assert.Equal(0, T.maxCars);
        EngineHost.Tecla(KeyCode.F6);
        Assert.Equal(130, T.maxPeds);
        EngineHost.Solta(KeyCode.LeftShift);
        EngineHost.Tecla(KeyCode.F7);
        // Without Shift, F7 lowers maxPeds by 1, from 130 to 129.
        Assert.Equal(129, T.maxPeds);
        EngineHost.Tecla(KeyCode.Alpha6);
        Assert.True(T.currentCars + T.currentPeds > 0);

        // 8 takes every vehicle (trains and the terminal's buses too) and ped; only the counted
        // ones lowered the count.
        EngineHost.Tecla(KeyCode.Alpha8);
        Assert.Empty(AIs);
        Assert.Empty(Object.FindObjectsOfType<CyveviaTremTrailer>());
        Assert.Equal(0, T.currentCars + T.currentPeds);
        Assert.Equal(1, T.maxCars);
        EngineHost.Pressiona(KeyCode.LeftShift);
        EngineHost.Tecla(KeyCode.Alpha8);
        Assert.Equal(0, T.maxCars);
    }

    [Fact]
    public void TerminalSoltaUmOnibusNaHoraEOutroTresSegundosDepois()
    {
        Abre(0);
        Vector3 terminal = Em("TerminalOnibus");
        Vector3[] DoTerminal() => AIs.Where(a => a.name == "OnibusAI(Clone)").Select(a => a.transform.position).ToArray();
        // One terminal bus appears at once, and the second comes between 2.9 and 3.1 seconds.
        Assert.Equal(new[] { terminal }, DoTerminal());
        EngineHost.Roda(2.9f);
        Assert.Single(DoTerminal());
        EngineHost.Roda(0.2f);
        Assert.Equal(new[] { terminal, terminal }, DoTerminal());
    }

    [Fact]
    public void VagoesSeguemOTrem()
    {
        Abre(0);
        Transform vagao1 = GameObject.Find("Vagao1").transform, vagao2 = GameObject.Find("Vagao2").transform;
        Vector3 inicio = vagao2.position;
        // The starting wheel rotation is saved to show later that the wheel turned.
        Quaternion roda = vagao2.Find("Roda").localRotation;
        EngineHost.Roda(8);
        Assert.Null(vagao2.parent);
        Assert.True(Vector3.Distance(inicio, vagao2.position) > 40);
        // After 8 seconds, each car must stay 9–12.5 units from the one in front of it, now that
        // it has no parent.
        Assert.InRange(Vector3.Distance(vagao1.position, vagao2.position), 9f, 12.5f);
        Assert.InRange(Vector3.Distance(vagao1.position, GameObject.Find("Trem").transform.position), 9f, 12.5f);
        Assert.NotEqual(roda, vagao2.Find("Roda").localRotation);
    }

    [Fact]
    public void TremParadoComChanceZeroNuncaApareceComCemSempre()
    {
        Abre(0);
        var parado = Acha<CyveviaTremParadoRandom>("TremParado");
        foreach (int chance in new[] { 0, 100 })
        {
            parado.chanceDeAparecerEm100 = chance;
            for (int i = 0; i < 500; i++)
            {
                // The show-or-hide choice must already be made when Instantiate returns.
                // DestroyImmediate removes each copy before the next one is made.
                var copia = Object.Instantiate(parado.gameObject);
                Assert.Equal(chance == 100, copia.transform.Find("VagoesParados").gameObject.activeSelf);
                Object.DestroyImmediate(copia);
            }
        }
    }
}
