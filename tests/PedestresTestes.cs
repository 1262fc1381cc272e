/*
 * Checks the peds and cyclists. The spawner keeps at most maxPeds out at once, places new ones 20
 * to 80 m from the camera and reuses pooled objects. Each one walks its waypoints and returns to
 * the pool at the end, or when it is far from view. The animator and renderers turn off and on
 * with movement and distance. Sai spawns one directly and finds it by comparing the objects found
 * before and after the spawn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using T = MEPAI_Traffic_System_Controller;

/// <summary>The ped and cyclist pools, their spawners and waypoints, the walking AI.</summary>
public class PedestresTestes : Base
{
    public PedestresTestes()
    {
        // The console flag is static, so it is cleared before each test.
        CyveviaCanvasPC.consoleAtivo = false;
    }

    /// <summary>A ped (or cyclist) from the pool at pos, heading to the waypoint named proximo.</summary>
    static C Sai<C>(Vector3 pos, string proximo) where C : Component
    {
        // Snapshot taken before spawning; whatever is found afterward but not here is the spawned
        // one.
        var antes = Object.FindObjectsOfType<C>();
        Transform wp = GameObject.Find(proximo).transform;
        if (typeof(C) == typeof(PedsCYVEVIASegueWayPointCiclista)) T.CYVEVIASpawnCiclistaAgora(pos, Quaternion.identity, ref wp);
        else T.CYVEVIASpawnPedAgora(pos, Quaternion.identity, ref wp);
        // SingleOrDefault gives null when nothing new appears and throws if more than one does.
        return Object.FindObjectsOfType<C>().Except(antes).SingleOrDefault();
    }

    static Vector3 Em(string ponto) => GameObject.Find(ponto).transform.position;

    /// <summary>Peds and cyclists out on the streets.</summary>
    static List<GameObject> NaRua() => Object.FindObjectsOfType<PedsCYVEVIASegueWayPointSoPedestre>().Select(p => p.gameObject)
        .Concat(Object.FindObjectsOfType<PedsCYVEVIASegueWayPointCiclista>().Select(c => c.gameObject)).ToList();

    [Fact]
    public void PedsNascemNoAnelAteOLimiteEReusamOPool()
    {
        PlayerPrefs.SetInt("maxPeds", 3);
        Abre(0);
        Vector3 camera = MEPCONTROL.transformCamera.position;
        GameObject.Find("SpawnPed").transform.position = camera + new Vector3(5, 0, 5);
        var antes = NaRua();
        var todos = new HashSet<GameObject>(antes);
        int saidas = antes.Count;
        for (int i = 0; i < 1500; i++)
        {
            EngineHost.Frame();
            var agora = NaRua();
            // Over 1500 frames the street count stays within the limit of 3 and always matches
            // currentPeds.
            Assert.InRange(agora.Count, 0, 3);
            Assert.Equal(agora.Count, T.currentPeds);
            foreach (var ped in agora.Except(antes))
            {
                // Each newly shown ped is placed 20 to 80 m from the camera.
                Assert.InRange(Vector3.Distance(ped.transform.position, camera), 20f, 80f);
                todos.Add(ped);
                saidas++;
            }
            antes = agora;
        }
        Assert.InRange(todos.Count, 1, 3);
        // More appearances than distinct objects means pooled ones came back out.
        Assert.True(saidas > todos.Count);
    }

    [Fact]
    public void PedAndaOCaminhoEVoltaProPoolNoFim()
    {
        Abre(0);
        var ped = Sai<PedsCYVEVIASegueWayPointSoPedestre>(Em("S1"), "S2");
        EngineHost.Roda(5);
        // After 5 s it has passed S2 and heads to S3 at walking speed 1.
        Assert.Equal("S3", ped.waypoint.name);
        Assert.Equal(1f, ped.anim.GetFloat("Speed"));
        EngineHost.Roda(6.5f);
        // At the end of the path it is deactivated, and currentPeds drops to match the street.
        Assert.False(ped.gameObject.activeSelf);
        Assert.Equal(NaRua().Count, T.currentPeds);

        // One told to die at the end takes its walk target ("w") with it.
        ped = Sai<PedsCYVEVIASegueWayPointSoPedestre>(Em("S2"), "S3");
        ped.matarEmVezDeDevolverProPool = true;
        // Capping maxPeds at the current count keeps the spawner from adding peds, so only this
        // ped can change the count of "w" targets.
        T.maxPeds = T.currentPeds;
        int alvos = Alvos();
        EngineHost.Roda(5);
        // A destroyed Unity object compares as false.
        Assert.False(ped);
        Assert.Equal(alvos - 1, Alvos());
    }

    static int Alvos() => Object.FindObjectsOfType<Transform>().Count(t => t.name == "w");

    [Fact]
    public void CiclistaPedalaAteOFimComAsRodasGirando()
    {
        Abre(0);
        var bike = Sai<PedsCYVEVIASegueWayPointCiclista>(Em("S0"), "S1");
        var roda = bike.roda1.localRotation;
        EngineHost.Roda(0.2f);
        // The wheel turns within 0.2 s of riding.
        Assert.NotEqual(roda, bike.roda1.localRotation);
        EngineHost.Roda(3);
        // Three seconds later the cyclist has reached the end and is back in the pool.
        Assert.False(bike.gameObject.activeSelf);
        Assert.Equal(NaRua().Count, T.currentPeds);
    }

    [Fact]
    public void PedLongeSomeDaVistaEVoltaProPool()
    {
        Abre(0);
        var ped = Sai<PedsCYVEVIASegueWayPointSoPedestre>(Em("S1"), "S2");
        EngineHost.Frame();
        var partes = ped.GetComponentsInChildren<SkinnedMeshRenderer>();
        Assert.Equal(2, partes.Count(r => r.enabled));
        ped.transform.position = MEPCONTROL.transformCamera.position + new Vector3(0, 0, 200);
        EngineHost.Frame();
        // Moved 200 m from the camera, both skinned parts are hidden and the animator turns off.
        Assert.Equal(0, partes.Count(r => r.enabled));
        Assert.False(ped.anim.enabled);
        EngineHost.Roda(7.5f);
        // Left far away, it goes back to the pool within 7.5 s.
        Assert.False(ped.gameObject.activeSelf);
        Assert.Equal(NaRua().Count, T.currentPeds);

        // Back from the pool in sight: shown again.
        Assert.Same(ped, Sai<PedsCYVEVIASegueWayPointSoPedestre>(Em("S1"), "S2"));
        EngineHost.Frame();
        // The same reused object shows both parts again.
        Assert.Equal(2, partes.Count(r => r.enabled));
    }

    [Fact]
    public void AnimatorDesligaCincoSegundosDepoisDeParar()
    {
        Abre(0);
        var ped = Sai<PedsCYVEVIASegueWayPointSoPedestre>(Em("S1"), "S2");
        ped.tipoMovimento = 0;
        EngineHost.Roda(4.5f);
        Assert.True(ped.anim.enabled);
        // With tipoMovimento 0 the ped stands at speed 0, and its animator is still on at 4.5 s.
        Assert.Equal(0f, ped.anim.GetFloat("Speed"));
        EngineHost.Roda(1);
        // By 5.5 s the animator is off, and setting movement back turns it on the next frame.
        Assert.False(ped.anim.enabled);
        ped.tipoMovimento = 1;
        EngineHost.Frame();
        Assert.True(ped.anim.enabled);
    }

    [Fact]
    public void TravessiaPassaOPedAdianteETiraNoFim()
    {
        Abre(0);
        var ped = Sai<PedsCYVEVIASegueWayPointSoPedestre>(Em("Q0") - new Vector3(3, 0, 0), "Q0");
        EngineHost.Roda(2.2f);
        // Starting 3 m before Q0, within 2.2 s it has passed Q0 and heads to Q1.
        Assert.Equal("Q1", ped.waypoint.name);
        EngineHost.Roda(1);
        // At the end of the crossing it leaves the street and the count matches again.
        Assert.False(ped.gameObject.activeSelf);
        Assert.Equal(NaRua().Count, T.currentPeds);
    }
}
