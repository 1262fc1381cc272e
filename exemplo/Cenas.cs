using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The scenes, built in code as the scene files would hold them. Public so that the tests build
/// the very same scenes. Each part of the map is built in its own file (Cenas.*.cs).
/// </summary>
public static partial class Cenas
{
    public const string Mapa = "Mapa";
    public const string OpcoesExtras = "OpcoesExtras";

    /// <summary>Registers every scene with the engine, by build index.</summary>
    public static void Registra()
    {
        EngineHost.RegistraCena(0, Mapa, ConstroiMapa);
        EngineHost.RegistraCena(1, OpcoesExtras, ConstroiOpcoesExtras);
        RegistraOutras();
    }

    static partial void RegistraOutras();
    static partial void MontaMundo(GameObject camera);
    static partial void MontaOnibus();
    static partial void MontaTrafego();
    static partial void MontaPedestres();
    static partial void MontaDemoEstrada();

    /// <summary>Scene 0: the city map.</summary>
    public static void ConstroiMapa()
    {
        var camera = MontaCamera();
        MontaCanvas();
        MontaMundo(camera);
        MontaOnibus();
        MontaTrafego();
        MontaPedestres();
        MontaDemoEstrada();
    }

    /// <summary>The main camera with the scene controller, the floating origin, the mod loader and
    /// the image effects; the sun and the moon lights.</summary>
    public static GameObject MontaCamera()
    {
        var camera = new GameObject("MainCamera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<Bloom>();
        camera.AddComponent<ScreenSpaceAmbientOcclusion>();
        camera.AddComponent<Tonemapping>();
        camera.AddComponent<Antialiasing>();
        camera.AddComponent<FloatingOrigin>();
        camera.AddComponent<CarregaBusao>();
        var controle = camera.AddComponent<MEPCONTROL>();

        var sol = new GameObject("Sol").AddComponent<Light>();
        sol.type = LightType.Directional;
        sol.color = new Color(1f, 0.95f, 0.85f);
        sol.intensity = 1f;
        var lua = new GameObject("Lua").AddComponent<Light>();
        lua.type = LightType.Directional;
        lua.color = new Color(0.6f, 0.65f, 0.9f);
        lua.intensity = 0.3f;
        lua.enabled = false;
        controle.lampadaSol = sol;
        controle.lampadaLua = lua;
        return camera;
    }

    /// <summary>The PC canvas: the console flag and the on-screen controls (pause, engine buttons);
    /// the texts go under it.</summary>
    public static GameObject MontaCanvas()
    {
        var canvas = new GameObject("CanvasPC");
        canvas.AddComponent<CyveviaCanvasPC>();
        canvas.AddComponent<CyveviaMobileControls>();
        return canvas;
    }

    /// <summary>Scene 1: the extra options screen, its four toggles and the brake slider.</summary>
    public static void ConstroiOpcoesExtras()
    {
        new GameObject("MainCamera") { tag = "MainCamera" }.AddComponent<Camera>();
        var tela = new GameObject("OpcoesExtras");
        var opcoes = tela.AddComponent<cenaOpcoesExtras2>();
        opcoes.tgInverterEmbreagemAceleraThrustmaster = EngineHost.Filho(tela, "tgInverterEmbreagemAceleraThrustmaster").AddComponent<Toggle>();
        opcoes.tgUseTurboAudioSource = EngineHost.Filho(tela, "tgUseTurboAudioSource").AddComponent<Toggle>();
        opcoes.tgUsarCamera2 = EngineHost.Filho(tela, "tgUsarCamera2").AddComponent<Toggle>();
        opcoes.tgUsarFreioSimplesBT5 = EngineHost.Filho(tela, "tgUsarFreioSimplesBT5").AddComponent<Toggle>();
        var slider = EngineHost.Filho(tela, "sliderMultiplicadorFreio").AddComponent<Slider>();
        slider.minValue = 0f;
        slider.maxValue = 2f;
        opcoes.sliderMultiplicadorFreio = slider;
    }
}
