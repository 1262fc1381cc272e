using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The world around MEPCONTROL: rain, street clocks and lamps, the entry point, the status and
/// help texts; the sky materials, the mod folder, the continuous map with its tiles and the
/// loading screen.
/// </summary>
public static partial class Cenas
{
    public const string MapaContinuo = "MapaContinuo", LoadScreen = "LoadScreen", TileA = "TileA", TileB = "TileB";

    static partial void MontaMundo(GameObject camera)
    {
        var controle = camera.GetComponent<MEPCONTROL>();
        controle.objetoDaChuva = new GameObject("Chuva");
        controle.objetoDaChuva.AddComponent<ParticleSystem>();
        controle.objetoDaChuva.SetActive(false);
        controle.entryPoint = new GameObject("EntryPoint").transform;
        controle.entryPoint.position = new Vector3(20, 0, 40);
        foreach (var nome in new[] { "RelogioCentro", "RelogioPraca" })
            new GameObject(nome) { tag = "RelogiosDeRua" }.AddComponent<Leguar.DotMatrix.DotMatrix>();
        Postes("Poste", new Vector3(10, 0, 10));

        var canvas = GameObject.Find("CanvasPC");
        controle.textoStatus = EngineHost.Filho(canvas, "TextoStatus").AddComponent<Text>();
        controle.textoStatus.enabled = false;
        var info = EngineHost.Filho(canvas, "TextoInfo");
        info.AddComponent<Text>();
        info.AddComponent<InfoDisplay>();

        var predios = new GameObject("Predios");
        predios.AddComponent<CyveviaStaticBatching>();
        EngineHost.Filho(predios, "Predio").AddComponent<MeshRenderer>();
    }

    /// <summary>A lamp of each kind: a glowing mesh (Nightlights) and a real light (RealNightlights).</summary>
    static void Postes(string nome, Vector3 pos)
    {
        var falso = new GameObject(nome + "Falso") { tag = MEPCONTROL.strNightlights };
        falso.AddComponent<MeshRenderer>();
        falso.transform.position = pos;
        var real = new GameObject(nome + "Real") { tag = MEPCONTROL.strNightlightsRealLights };
        real.AddComponent<Light>();
        real.transform.position = pos;
    }

    static partial void RegistraOutras()
    {
        Ceus("imgsSkyBoxDia/", MEPCONTROL.maxIndexCeu);
        Ceus("imgsSkyBoxNoite/", MEPCONTROL.maxIndexCeuNoite);
        Ceus("imgsSkyBoxDiaChuva/", MEPCONTROL.maxIndexCeuChuva);

        EngineHost.RegistraCena(2, MapaContinuo, ConstroiMapaContinuo);
        EngineHost.RegistraCena(3, LoadScreen, () => new GameObject("Carregando").AddComponent<Text>().text = "Carregando...");
        EngineHost.RegistraCena(10, TileA, () => Postes(TileA + "Poste", new Vector3(0, 0, 300)));
        EngineHost.RegistraCena(11, TileB, () => Postes(TileB + "Poste", new Vector3(0, 0, 1200)));

        // Mod 1: the ini, the bundle file and what the bundle brings (a bus prefab).
        string pasta = Application.persistentDataPath + "/mod/1/";
        Directory.CreateDirectory(pasta);
        File.WriteAllText(pasta + "modmepbus.ini", "bundle=onibusmod.bundle\nprefab=OnibusMod\n");
        File.WriteAllBytes(pasta + "onibusmod.bundle", new byte[0]);
        var onibus = EngineHost.NovoPrefab("OnibusMod");
        onibus.AddComponent<CYVEVIACtrlPortasPeds>();
        onibus.AddComponent<TrocaItinerario>();
        onibus.AddComponent<CYVEVIAControlesBus>().corpoRigido = onibus.AddComponent<Rigidbody>();
        EngineHost.RegistraAssetBundle("onibusmod.bundle", onibus);
    }

    /// <summary>Blank placeholder sky materials, 0..max, under a Resources folder.</summary>
    static void Ceus(string pasta, int max)
    {
        for (int i = 0; i <= max; i++)
            EngineHost.RegistraRecurso(pasta + i, new Material(Shader.Find("Skybox/6 Sided")) { name = pasta + i });
    }

    /// <summary>Scene 2: the map made continuous, with two tile scenes whose centres are the
    /// children of "Tiles".</summary>
    public static void ConstroiMapaContinuo()
    {
        ConstroiMapa();
        var tiles = new GameObject("Tiles");
        tiles.AddComponent<GerenciaTiles>();
        EngineHost.Filho(tiles, TileA).transform.position = new Vector3(0, 0, 300);
        EngineHost.Filho(tiles, TileB).transform.position = new Vector3(0, 0, 1200);
    }
}
