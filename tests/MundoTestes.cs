/*
 * Covers the map controller MEPCONTROL and what it drives. This includes settings read from the
 * prefs at start and the function keys for sky, day and night, rain, help, lamps, screenshots and
 * pause. It also covers the clocks, the timed status text, the weak-PC mode and shadows, scene
 * changes, mod loading and the streamed tiles of the continuous map. Tests change static flags and
 * traffic limits, so the constructor and Dispose reset them and one test does not leak into the
 * next.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>MEPCONTROL on the map, the texts, tiles, mods and scene changes.</summary>
public class MundoTestes : Base
{
    /// <summary>
    /// The traffic limits as they stand before any test here runs. Dispose writes them back because
    /// tests set maxCars to 12, or to 10 through PCMtoFraco.
    /// </summary>
    readonly int maxCars = MEPAI_Traffic_System_Controller.maxCars, maxPeds = MEPAI_Traffic_System_Controller.maxPeds;

    public MundoTestes()
    {
        // The console and pause flags are static, so each test starts with both off.
        CyveviaCanvasPC.consoleAtivo = false;
        CyveviaMobileControls.taPausado = false;
    }

    public override void Dispose()
    {
        CyveviaCanvasPC.consoleAtivo = false;
        CyveviaMobileControls.taPausado = false;
        MEPAI_Traffic_System_Controller.maxCars = maxCars;
        MEPAI_Traffic_System_Controller.maxPeds = maxPeds;
        base.Dispose();
    }

    /// <summary>
    /// Name of the current skybox material, in the form set/index.
    /// </summary>
    static string Ceu => RenderSettings.skybox.name;

    [Fact]
    public void ConfiguracoesLidasNoInicio()
    {
        PlayerPrefs.SetInt("distanciaVisivel", 300);
        PlayerPrefs.SetInt("usarEfeitos", 1);
        PlayerPrefs.SetInt("usarAntialiasing", 1);
        PlayerPrefs.SetInt("resolucao", 2);
        Abre(0);
        var camera = Camera.main;
        // distanciaVisivel goes straight to the camera's far clip plane.
        Assert.Equal(300, camera.farClipPlane);
        Assert.True(camera.GetComponent<Bloom>().enabled);
        Assert.False(camera.GetComponent<ScreenSpaceAmbientOcclusion>().enabled);
        Assert.True(camera.GetComponent<Antialiasing>().enabled);
        // A resolucao value of 2 gives a screen 960 wide.
        Assert.Equal(960, Screen.width);
        Assert.Null(camera.GetComponent<XFrameEffect.XFrameManager>());
        Assert.Equal(RenderingPath.Forward, camera.renderingPath);
        Assert.True(Acha<MeshRenderer>("Predio").isPartOfStaticBatch);

        // With XFrame the resolution is left to it.
        PlayerPrefs.SetInt("usarXFrameAccelerator", 1);
        // Reloading the scene makes the controller read the prefs again.
        SceneManager.LoadScene(0);
        EngineHost.Frame();
        Assert.Equal(1920, Screen.width);
        Assert.NotNull(Camera.main.GetComponent<XFrameEffect.XFrameManager>());
    }

    [Fact]
    public void F12TrocaOCeuEGuardaOIndice()
    {
        // Starts the day skies at index 16 so the wrap can be seen.
        PlayerPrefs.SetInt("indexCeu", 16);
        // No bus here: its own saving on quit would write the prefs anyway
        EngineHost.RegistraCena(5, "SemOnibus", () => { Cenas.MontaCamera(); Cenas.MontaCanvas(); });
        Abre(5);
        Assert.Equal("imgsSkyBoxDia/16", Ceu);
        EngineHost.Tecla(KeyCode.F12);
        Assert.Equal("imgsSkyBoxDia/17", Ceu);
        EngineHost.Tecla(KeyCode.F12);
        // F12 steps to the next sky and wraps from 17 back to 0.
        Assert.Equal("imgsSkyBoxDia/0", Ceu);
        // Encerra runs the quit path, which saves the index, so after the restart the pref holds
        // 0.
        EngineHost.Encerra();
        EngineHost.Reinicia(pasta);
        Assert.Equal(0, PlayerPrefs.GetInt("indexCeu", -1));
    }

    [Fact]
    public void F11AlternaDiaENoite()
    {
        Abre(0);
        var sol = Acha<Light>("Sol");
        Color corDoDia = sol.color;
        EngineHost.Tecla(KeyCode.F11);
        // F11 switches to night: the sun takes the moon's color at intensity 0.5.
        Assert.True(MEPCONTROL.EhNoite);
        Assert.Equal(Acha<Light>("Lua").color, sol.color);
        Assert.Equal(0.5f, sol.intensity);
        Assert.Equal(new Color(0.2446105f, 0.2363213f, 0.3455882f), RenderSettings.ambientSkyColor);
        // The sky now comes from the night set, starting at index 0.
        Assert.Equal("imgsSkyBoxNoite/0", Ceu);
        EngineHost.Tecla(KeyCode.F12);
        Assert.Equal("imgsSkyBoxNoite/1", Ceu);

        EngineHost.Tecla(KeyCode.F11);
        Assert.Equal(corDoDia, sol.color);
        Assert.Equal(new Color(0.5865052f, 0.7193189f, 0.8308824f), RenderSettings.ambientSkyColor);
        // Back to day, the sky starts again at index 0 of the day set, not at the last index used.
        Assert.Equal("imgsSkyBoxDia/0", Ceu);
    }

    [Fact]
    public void F10ChuvaE0MostraAAjuda()
    {
        Abre(0);
        Assert.Null(GameObject.Find("Chuva"));
        EngineHost.Tecla(KeyCode.F10);
        Assert.NotNull(GameObject.Find("Chuva"));
        EngineHost.Tecla(KeyCode.F10);
        // F10 toggles the rain object on and off.
        Assert.Null(GameObject.Find("Chuva"));

        var ajuda = Acha<Text>("TextoInfo");
        Assert.False(ajuda.enabled);
        // The help text shows the car limit, so setting a known value makes the text check exact.
        MEPAI_Traffic_System_Controller.maxCars = 12;
        EngineHost.Tecla(KeyCode.Alpha0);
        Assert.True(ajuda.enabled);
        Assert.Contains("Total de carros: " + MEPAI_Traffic_System_Controller.currentCars + "/12", ajuda.text);
        EngineHost.Tecla(KeyCode.Alpha0);
        Assert.False(ajuda.enabled);
    }

    [Fact]
    public void RelogiosAlternamHoraComZeroETemperatura()
    {
        Abre(0);
        var relogio = Acha<Leguar.DotMatrix.DotMatrix>("RelogioCentro");
        var antes = DateTime.Now;
        EngineHost.Roda(1f);
        // The clock shows the time. Either minute is accepted because a minute can turn over
        // during the run.
        Assert.Contains(relogio.TextoMostrado, new[] { antes.ToString("H:mm"), DateTime.Now.ToString("H:mm") });
        EngineHost.Roda(3f);
        // Four seconds in, it shows the outside temperature truncated to a whole number, and the
        // other clock shows the same text.
        Assert.Equal((int)MEPCONTROL.temperaturaExterna + " C", relogio.TextoMostrado);
        Assert.Equal(relogio.TextoMostrado, Acha<Leguar.DotMatrix.DotMatrix>("RelogioPraca").TextoMostrado);
        EngineHost.Roda(3f);
        // Three seconds later it is back on the time, as hours and minutes.
        Assert.Matches(@"^\d{1,2}:\d\d$", relogio.TextoMostrado);
    }

    [Fact]
    public void PostesFicamDeUmTipoEF9ApagaEAcende()
    {
        Abre(0);
        // Only one lamp kind is kept: PosteReal is removed and PosteFalso stays, and F9 toggles
        // its renderer.
        Assert.Null(GameObject.Find("PosteReal"));
        var poste = Acha<MeshRenderer>("PosteFalso");
        EngineHost.Tecla(KeyCode.F9);
        Assert.False(poste.enabled);
        EngineHost.Tecla(KeyCode.F9);
        Assert.True(poste.enabled);
    }

    [Fact]
    public void ScreenshotSoComConsoleFechado()
    {
        Abre(0);
        string pastaFotos = Path.Combine(pasta, "screenshots");
        CyveviaCanvasPC.consoleAtivo = true;
        EngineHost.Tecla(KeyCode.P);
        // With the console open, P writes no picture.
        Assert.Empty(Directory.GetFiles(pastaFotos));
        CyveviaCanvasPC.consoleAtivo = false;
        EngineHost.Tecla(KeyCode.P);
        string foto = Assert.Single(Directory.GetFiles(pastaFotos, "*.png"));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(foto).Take(4));
    }

    [Fact]
    public void StatusAparecePeloTempoDado()
    {
        Abre(0);
        var controle = Acha<MEPCONTROL>("MainCamera");
        var status = Acha<Text>("TextoStatus");
        Assert.False(status.enabled);
        // The message is shown for 2 seconds.
        controle.MostraStatus("Primeira", 2);
        EngineHost.Roda(1.5f);
        Assert.True(status.enabled);
        // A new message restarts the time.
        controle.MostraStatus("Segunda", 2);
        EngineHost.Roda(1f);
        // At 1.5 + 1 = 2.5 s after the first message its 2 s are over, yet the text is still shown
        // because the second message restarted the time.
        Assert.True(status.enabled);
        Assert.Equal("Segunda", status.text);
        EngineHost.Roda(1.1f);
        // At 2.1 s after the second message its 2 s are up and the text is hidden.
        Assert.False(status.enabled);
    }

    [Fact]
    public void PCFracoESombras()
    {
        PlayerPrefs.SetInt("usarEfeitos", 1);
        PlayerPrefs.SetInt("usarAO", 1);
        Abre(0);
        var controle = Acha<MEPCONTROL>("MainCamera");
        // PCMtoFraco lowers the view to 200, turns shadows off, caps cars at 10 and disables bloom
        // and ambient occlusion, even though the prefs turned effects and AO on.
        controle.PCMtoFraco();
        Assert.Equal(200, Camera.main.farClipPlane);
        Assert.Equal(0, QualitySettings.shadowDistance);
        Assert.Equal(10, MEPAI_Traffic_System_Controller.maxCars);
        Assert.False(controle.GetComponent<Bloom>().enabled);
        Assert.False(controle.GetComponent<ScreenSpaceAmbientOcclusion>().enabled);

        var sol = Acha<Light>("Sol");
        // Each call steps the shadow quality. From the state PCMtoFraco left, the first call gives
        // soft shadows with night shadows on, and the next call turns them off.
        controle.AlteraQualidadeSombras();
        Assert.Equal(LightShadows.Soft, sol.shadows);
        Assert.True(MEPCONTROL.usarSombrasDeNoite);
        controle.AlteraQualidadeSombras();
        Assert.Equal(LightShadows.None, sol.shadows);
    }

    [Fact]
    public void TrocaDeCenaESaida()
    {
        Abre(0);
        // AlternaLevel leaves the map for the extra options scene.
        Acha<MEPCONTROL>("MainCamera").AlternaLevel();
        EngineHost.Frame();
        Assert.Equal(Cenas.OpcoesExtras, SceneManager.GetActiveScene().name);

        Abre(0);
        Acha<MEPCONTROL>("MainCamera").TrocaCena(Cenas.MapaContinuo);
        EngineHost.Frame();
        // TrocaCena goes through the load screen first, and the target scene is active after 0.1
        // s.
        Assert.Equal(Cenas.LoadScreen, SceneManager.GetActiveScene().name);
        EngineHost.Roda(0.1f);
        Assert.Equal(Cenas.MapaContinuo, SceneManager.GetActiveScene().name);

        Acha<MEPCONTROL>("MainCamera").SairDoJogo();
        // SairDoJogo only asks the host to quit.
        Assert.True(EngineHost.PediuSair);
    }

    [Fact]
    public void ModCarregaNoEntryPointEMarcado()
    {
        Abre(0);
        Acha<MEPCONTROL>("MainCamera").CarregaModNumero("1");
        EngineHost.Frame();
        var mod = Acha<CYVEVIAControlesBus>("OnibusMod(Clone)");
        Assert.True(mod.ehMod);
        // The mod's bus is spawned at the EntryPoint object and flagged as a mod.
        Assert.Equal(GameObject.Find("EntryPoint").transform.position, mod.transform.position);
    }

    [Fact]
    public void ModSemPastaOuChaveNaoCarrega()
    {
        // Mod 2's ini names a bundle but has no prefab line.
        Directory.CreateDirectory(Path.Combine(pasta, "mod", "2"));
        File.WriteAllText(Path.Combine(pasta, "mod", "2", "modmepbus.ini"), "bundle=onibusmod.bundle\n");
        Abre(0);
        var controle = Acha<MEPCONTROL>("MainCamera");
        controle.CarregaModNumero("9");
        controle.CarregaModNumero("2");
        EngineHost.Frame();
        Assert.Null(GameObject.Find("OnibusMod(Clone)"));
        // Each failure logs an error naming its own mod folder, and nothing is spawned.
        Assert.Contains(EngineHost.Logs, l => l.StartsWith("Error: Mod não encontrado") && l.Contains("/mod/9/"));
        Assert.Contains(EngineHost.Logs, l => l.StartsWith("Error: Faltam bundle= ou prefab=") && l.Contains("/mod/2/"));
    }

    [Fact]
    public void TilesCarregamContamEDescarregamComACamera()
    {
        PlayerPrefs.SetInt("mostrarFPS", 1);
        Abre(2);
        // Scene 2 is the continuous map: right after it opens one tile is loading and none is
        // listed yet.
        Assert.True(MEPCONTROL.ehMapaContinuo);
        Assert.Equal(1, GerenciaTiles.contadorCenasCarregando);
        Assert.Empty(GerenciaTiles.listaDeCenas);
        EngineHost.Roda(0.1f);
        Assert.Equal(0, GerenciaTiles.contadorCenasCarregando);
        // After 0.1 s the load is done and only TileA is listed.
        Assert.Equal(new[] { Cenas.TileA }, GerenciaTiles.listaDeCenas);
        Assert.NotNull(GameObject.Find("TileAPosteFalso"));
        // The loaded tile brings lamps; only one kind is kept.
        Assert.Null(GameObject.Find("TileAPosteReal"));

        Camera.main.transform.position = new Vector3(0, 0, 1000);
        EngineHost.Frame();
        // Moving the camera 1000 m starts two operations, loading TileB and unloading TileA, and
        // they are counted together.
        Assert.Equal(2, GerenciaTiles.contadorCenasCarregando);
        EngineHost.Frame();
        // While those run, the FPS text shows the pending count.
        Assert.EndsWith("Carregando/descarregando cenário... (2)", Acha<Text>("FPS").text);
        EngineHost.Roda(0.1f);
        Assert.Equal(0, GerenciaTiles.contadorCenasCarregando);
        // When both end, only TileB is listed and TileA's objects are gone.
        Assert.Equal(new[] { Cenas.TileB }, GerenciaTiles.listaDeCenas);
        Assert.Null(GameObject.Find("TileAPosteFalso"));
        Assert.NotNull(GameObject.Find("TileBPosteFalso"));
    }

    [Fact]
    public void TileCarregadoDepoisDaMovidaChegaNoCentroDele()
    {
        Abre(2);
        var onibus = GameObject.Find("Onibus").transform;
        onibus.position = new Vector3(0, 0, 650);
        EngineHost.Roda(1);
        // The bus was placed at z 650; one second later it is near the origin again, between -10
        // and 0 in z.
        Assert.InRange(onibus.position.z, -10f, 0f);
        onibus.position += new Vector3(0, 0, 100);
        EngineHost.Roda(0.2f);
        Assert.Contains(Cenas.TileB, GerenciaTiles.listaDeCenas);
        Vector3 centro = GameObject.Find("Tiles").transform.Find(Cenas.TileB).position;
        // The tile loaded after that shift sits at its own center under Tiles, not at coordinates
        // from before the shift.
        Assert.True(GameObject.Find("TileBPosteFalso").transform.position == centro);
    }

    [Fact]
    public void SairDoMapaComTileCarregandoZeraOContador()
    {
        Abre(2);
        Assert.Equal(1, GerenciaTiles.contadorCenasCarregando);
        Camera.main.SendMessage("AlternaLevel");
        EngineHost.Frame();
        // Leaving the map while a tile is loading resets the static counter to 0, so the next map
        // does not start with a stale count.
        Assert.Equal(0, GerenciaTiles.contadorCenasCarregando);
    }

    [Fact]
    public void EscPausaEVolta()
    {
        Abre(0);
        EngineHost.Tecla(KeyCode.Escape);
        Assert.True(CyveviaMobileControls.taPausado);
        float t = Time.time;
        EngineHost.Roda(1f);
        // While paused, Time.time does not advance over a second of frames.
        Assert.Equal(t, Time.time);
        EngineHost.Tecla(KeyCode.Escape);
        Assert.False(CyveviaMobileControls.taPausado);
        // Unpausing restores the time scale to 1.
        Assert.Equal(1f, Time.timeScale);
    }
}
