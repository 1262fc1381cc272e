/*
 * Keeps game-wide settings in static fields, so other scripts can read them without a reference
 * and the values stay the same when scenes change. Awake loads most of these settings from
 * PlayerPrefs and then sets the camera's far clip plane, rendering path, screen resolution and
 * image effects. Start runs next: it saves the sun's colour, applies day or night lighting and the
 * static skybox, picks a random outside temperature and schedules the repeating jobs. Those jobs
 * are garbage collection, unloading unused assets and the street clocks. Update reads the modifier
 * keys and handles the function keys for sky, night, rain and street lights, and the other public
 * methods are called by UI and other scripts.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The component sits on a camera: Awake reads GetComponent&lt;Camera&gt;, and the Bloom,
/// Tonemapping, ScreenSpaceAmbientOcclusion, Antialiasing and CarregaBusao components are all
/// looked up on this same object.
/// </summary>
public class MEPCONTROL : MonoBehaviour
{
    /// <summary>
    /// Counts non-tiled scenes that are loading. The cleanup methods run only when this and
    /// GerenciaTiles.contadorCenasCarregando are both zero.
    /// </summary>
    public static int contadorCenasCarregandoNaoTiled;
    public CyveviaMobileControls scriptCyveviaMobileCtrls;

    public static Light tempLight;
    /// <summary>
    /// Start replaces this with a random whole number chosen from the rain and night state. The
    /// street clocks show it truncated to an int, followed by " C".
    /// </summary>
    public static float temperaturaExterna = 25.0f;
    private float temperaturaExternaStart;

    public static bool usarParticulasJogador = true;
    public static bool usarParticulasCenario = true;
    public static bool suavizarAceleracao = true;
    /// <summary>
    /// Awake overwrites this with the stored percentage times 0.01, so at run time it holds a
    /// fraction: a stored 100 gives 1.0 and a stored 50 gives 0.5.
    /// </summary>
    public static float porcentagemPassageiros = 10.0f;

    /// <summary>
    /// Update refreshes these three flags every frame, and each is true if either the left or the
    /// right key is held. apertandoTeclaModificadoraGeral combines them.
    /// </summary>
    public static bool apertandoShift;
    public static bool apertandoCtrl;
    public static bool apertandoAlt;

    public static bool usarCobrador;
    public static bool usarPlacas;
    public static bool usarArvores3D;

    /// <summary>
    /// Stored in PlayerPrefs as the enum's integer value. Any value other than Nenhum turns on
    /// bloom and tonemapping in AplicaEfeitosCamera.
    /// </summary>
    public static tiposEfeios usarEfeitos = 0;
    public static bool usarAO;
    public static bool usarReflexos;
    public static bool usarReflexosSSR;
    public bool usarAntialiasing;

    public static bool usarFog;

    public static bool otimizarEspelhos = true;
    public static float defaultFOVinterior = 60.0f;
    public static float defaultFOVexterior = 52.0f;
    public static float tempFOVinterior = 60.0f;
    public static float tempFOVexterior = 52.0f;

    /// <summary>
    /// When true, the reduced-resolution choices in Awake are skipped and AtivaXFrameAccelerator
    /// adds the downsampling manager to the camera.
    /// </summary>
    public static bool usarXFrameAccelerator;

    public static bool janelaMotoristaJogadorAberta;
    public static bool audioTrafegoAlto;

    /// <summary>
    /// These are the highest valid indices. ClicouTrocaCeu goes back to 0 after each one, so day
    /// cycles through indices 0 to 17, night through 0 to 2 and rain through 0 to 4.
    /// </summary>
    public static int maxIndexCeu = 17;
    public static int maxIndexCeuNoite = 2;
    public static int maxIndexCeuChuva = 4;

    /// <summary>
    /// The current sky indices. Awake reads them from PlayerPrefs, and the sky-changing methods
    /// write them back each time a sky is applied.
    /// </summary>
    public static int indexCeu;
    public static int indexCeuNoite;
    public static int indexCeuChuva;

    /// <summary>
    /// Captured from Screen.currentResolution only while the width is still zero. Because the
    /// fields are static, they keep the first value across scene reloads, so the scaled resolutions
    /// are always computed from that size and OnDestroy restores it.
    /// </summary>
    public static int resolucaoInicialW,
                      resolucaoInicialH;

    public static bool ehCameraInterna;
    public static bool interacaoComCliquesDoMouse;

    public static bool iniciarComBusLigadoEngatado = true;
    public static bool molharAsfalto = true;
    /// <summary>
    /// F10 switches this object on and off through AtivaDesativaChuva.
    /// </summary>
    public GameObject objetoDaChuva;

    public static int TipoChuva = 1;

    //------------------------------------
    // IMPORTANTE: NUNCA USE NUMEROS FLOAT SEM .0f NO FINAL
    // PORQUE PREJUDICA O VALOR
    //------------------------------------

    private Camera cameraAtual;
    /// <summary>
    /// Awake sets this from Camera.main, which is not necessarily the camera on this object.
    /// </summary>
    public static Transform transformCamera;

    public static bool mostrarInfo;
    public static bool mostrarSystemInfo;

    public static bool EhNoite;
    public static bool usarChuvaPesada;
    public static bool userQuerChuva = false;
    /// <summary>
    /// Awake copies this from userQuerChuva. It chooses the rain skybox and rain ambient colours in
    /// DiaOuNoite, and a cooler temperature range in Start.
    /// </summary>
    public static bool TahChovendo = false;
    public static bool TahNevando = false; // esse só é válido caso não for o Enviro

    public static bool jogarTempoLocal = false;
    public static bool ehMapaContinuo = true;
    /// <summary>
    /// At night DiaOuNoite does not switch lights: it gives this light the moon light's colour and
    /// dims it. Its day colour and intensity are saved in Start so they can be restored.
    /// </summary>
    public Light lampadaSol; // se for noite, vira a lua
    public Light lampadaLua;

    public static string strLigaDesligaLuz = "LigaDesligaLuz";
    public static bool multiplicadorFreioVolanteAtivado;
    /// <summary>
    /// Awake reads this from PlayerPrefs. A value of 1 or more sets
    /// multiplicadorFreioVolanteAtivado to true.
    /// </summary>
    public static float multiplicadorFreioVolante = 1.0f;

    public static bool usarLuzLeveNoBusao = true;

    //
    // sistemas possíveis de datahora e clima
    //
    public enum TipoDataHoraClima
    {
        /// <summary>
        /// Only SimplesStaticSkybox loads the skybox folders. Both Enviro values make UsarEnviro
        /// true, and only EnviroComLuzReal makes TemLuzReal true, which selects deferred rendering
        /// and the real-light lamps.
        /// </summary>
        SimplesStaticSkybox,
        EnviroComLuzReal,
        EnviroSemLuzReal
    }

    public enum tiposEfeios
    {
        Nenhum,
        PostProcessingV2,
        Beautify
    }

    public static TipoDataHoraClima tipoAmbiente = TipoDataHoraClima.SimplesStaticSkybox;
    /// <summary>
    /// Captured in Start, before any night change, and put back by the day branch of DiaOuNoite.
    /// </summary>
    private Color corLampadaSol;
    private float intensidadeLampadaSol;

    // tipo de anti aliasing
    public static int tipoAntiAliasing;

    /// <summary>
    /// Tag names used by the lamp methods. AtualizaLuzesDaRua destroys the objects with one of
    /// these tags, chosen by TemLuzReal, and AtualizaLuzesDaRuaEmTempoReal switches the objects
    /// with the other tag.
    /// </summary>
    public const string strNightlights = "Nightlights";
    public const string strNightlightsRealLights = "RealNightlights";

    // sombras
    public static bool usarSombras;
    /// <summary>
    /// AlteraQualidadeSombras sets this to the same value as usarSombras.
    /// </summary>
    public static bool usarSombrasDeNoite;
    /// <summary>
    /// Start stores QualitySettings.shadowDistance here.
    /// </summary>
    private float distDaSombraQdIniciou;

    /// <summary>
    /// Passed as the third argument to the bus-loading coroutine in CarregaModNumero.
    /// </summary>
    public Transform entryPoint;

    //
    // CONFIGURAÇÕES GERAIS
    //
    private GerenciaTiles scriptGerenciadorDetiles;

    // onibus lite e simples de se dirigir igual a gta
    public static bool usarBusLite = false;
    public static bool usarBusManual = false;
    public static bool usarEmbreagem = false;

    // pastas isoladas
    public static string pastaScreenshots;

    /// <summary>
    /// Awake sets this to true when the stored "graficosMaisSimples" is 0. When true, daytime
    /// ambient light comes from the skybox instead of the fixed trilight colours.
    /// </summary>
    public bool usarCorAmbienteBaseadaNoCeu = false;

    /// <summary>
    /// Flipped on every clock update, so the street clocks switch between the time and the
    /// temperature.
    /// </summary>
    private bool alternarHoraETemperatura;
    private int indiceSky = -1;
    /// <summary>
    /// Checked in Start before the clock updates are scheduled, and again at the start of each
    /// update.
    /// </summary>
    private bool animarRelogiosDeRua = true;
    /// <summary>
    /// F9 flips this flag and passes it to AtualizaLuzesDaRuaEmTempoReal.
    /// </summary>
    private bool luzesDaRuaAcesas = true;

    /// <summary>
    /// Texto do MostraStatus.
    /// </summary>
    public Text textoStatus;

    /// <summary>
    /// Start runs after Awake, so EhNoite, TahChovendo and tipoAmbiente have already been loaded
    /// when DiaOuNoite and the temperature choice use them.
    /// </summary>
    void Start()
    {
        // If lampadaSol is unassigned, the try lets Start continue, and the saved colour and
        // intensity keep their default values.
        try
        {
            this.corLampadaSol = this.lampadaSol.color;
            this.intensidadeLampadaSol = this.lampadaSol.intensity;
        }
        catch { }

        this.distDaSombraQdIniciou = QualitySettings.shadowDistance;

        // The screenshot folder sits under the persistent data path and is created if it is
        // missing, so captures can be written into it.
        pastaScreenshots = Application.persistentDataPath + "/screenshots";
        if (Directory.Exists(pastaScreenshots) == false) Directory.CreateDirectory(pastaScreenshots);

        // Applies the day or night lighting and skybox once, using the settings read in Awake.
        this.DiaOuNoite();

        // RodaLimpeza runs after 1 s and then every 2 s. RodaLimpeza2 runs after 59 s and then
        // every 29 s.
        InvokeRepeating("RodaLimpeza", 1, 2);
        InvokeRepeating("RodaLimpeza2", 59, 29);

        Screen.sleepTimeout = SleepTimeout.NeverSleep;               // stop the screen from dimming without touch

        //
        // Weather Enviro
        //
        if (MEPCONTROL.UsarEnviro())
        {
            // Scheduled every 10 s only in the Enviro modes. In other modes any pending call is
            // cancelled.
            InvokeRepeating("VeSeTaChovendoEnviro", 0, 10);
        }
        else CancelInvoke("VeSeTaChovendoEnviro");

        // Random.Range with int arguments excludes the upper bound, so the result is a whole
        // number: 18 to 21 in rain, 18 to 24 at night and 21 to 30 on a clear day.
        if (TahChovendo) temperaturaExterna = UnityEngine.Random.Range(18, 22);
        else if (EhNoite) temperaturaExterna = UnityEngine.Random.Range(18, 25);
        else temperaturaExterna = UnityEngine.Random.Range(21, 31);

        temperaturaExternaStart = temperaturaExterna;

        // Clock updates start after 1 s and then run every 3 s, so each display shows the time and
        // the temperature for 3 s each, in turn.
        if (animarRelogiosDeRua) InvokeRepeating("AtualizaRelogiosDeRua", 1, 3);
    }


    /// <summary>
    /// Only flips the rain object's active state. TahChovendo, the sky and the ambient colours are
    /// left as they were.
    /// </summary>
    private void AtivaDesativaChuva()
    {
        this.objetoDaChuva.SetActive(!this.objetoDaChuva.active);
    }

    void Update()
    {
        // TECLAS DO SHIFT E ALT
        apertandoShift = (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift));
        apertandoCtrl = (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl));
        apertandoAlt = (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt));

        // The function keys are ignored while the console is open.
        if (CyveviaCanvasPC.consoleAtivo == false)
        {
            if (Input.GetButtonUp(CyveviaInputConstants.strScreenshot)) CapturaScreenshot();

            // Teclas do texto de ajuda (InfoDisplay)
            if (Input.GetKeyDown(KeyCode.F12)) ClicouTrocaCeu();
            // F11 flips the night flag and reapplies the lighting and sky straight away.
            if (Input.GetKeyDown(KeyCode.F11))
            {
                EhNoite = !EhNoite;
                DiaOuNoite();
            }
            if (Input.GetKeyDown(KeyCode.F10)) AtivaDesativaChuva();
            // The 0 key on the main keyboard toggles the info display flag.
            if (Input.GetKeyDown(KeyCode.Alpha0)) mostrarInfo = !mostrarInfo;
            if (Input.GetKeyDown(KeyCode.F9))
            {
                luzesDaRuaAcesas = !luzesDaRuaAcesas;
                AtualizaLuzesDaRuaEmTempoReal(luzesDaRuaAcesas);
            }
        }

        // With the inside camera, traffic audio is loud only while the driver's window is open.
        // With the outside camera it is always loud.
        if (ehCameraInterna)
        {
            
            audioTrafegoAlto = janelaMotoristaJogadorAberta;
        }
        else
        {
            audioTrafegoAlto = true;
        }
    }

    private void VeSeTaChovendoEnviro()
    {
    }

    /// <summary>
    /// In the non-static modes this method only sets trilight ambient and destroys the sun object.
    /// In the static mode, night gives the sun the moon's colour, turns off its shadows, sets it to
    /// 0.5 intensity, applies the night trilight colours and loads the night sky. Day restores the
    /// saved colour and intensity, reapplies the shadows, loads the rain or day sky and picks the
    /// ambient mode. It is called from Start and when F11 is pressed.
    /// </summary>
    public void DiaOuNoite()
    {
        if (tipoAmbiente != TipoDataHoraClima.SimplesStaticSkybox)
        {
            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;

            try
            {
                // The try absorbs the failure when the sun is unassigned or has already been
                // destroyed.
                Destroy(lampadaSol.gameObject);
            }
            catch { }

            return;
        }

        try
        {
            if (EhNoite)
            {
                lampadaSol.color = lampadaLua.color;
                // Shadows are off at night. The day branch turns them back on through
                // AplicaSombras.
                lampadaSol.shadows = LightShadows.None;
                lampadaSol.intensity = 0.5f;

                // TROCA AS CORERS AMBIENTE
                RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
                RenderSettings.ambientSkyColor = new Color(0.2446105f, 0.2363213f, 0.3455882f);
                RenderSettings.ambientGroundColor = new Color(0.3737682f, 0.3394248f, 0.6323529f);
                RenderSettings.ambientEquatorColor = new Color(0.3088235f, 0.3088235f, 0.3088235f); 
                
                TrocaCeuAgoraNoite(indexCeuNoite);
            }
            else
            {
                // The colour and intensity saved in Start are restored here, undoing the night
                // recolouring and dimming when switching back to day.
                this.lampadaSol.color = this.corLampadaSol;
                this.lampadaSol.intensity = this.intensidadeLampadaSol;

                // AplicaSombras sets Soft or None according to usarSombras.
                AplicaSombras();
                if (MEPCONTROL.TahChovendo)
                {
                    TrocaCeuAgoraChuva(MEPCONTROL.indexCeuChuva);
                }
                else
                {
                    TrocaCeuAgoraDia(MEPCONTROL.indexCeu);
                }

                // CORES AMBIENTE
                if (this.usarCorAmbienteBaseadaNoCeu)
                {
                    RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Skybox;
                }
                else if (TahChovendo)
                {
                    // Rain dims the sun to 0.5 after the restore above. This happens only when the
                    // ambient light does not come from the skybox.
                    lampadaSol.intensity = 0.5f;

                    // TROCA A COR AMBIENTE
                    RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
                    RenderSettings.ambientSkyColor = new Color(0.2869269f, 0.4786547f, 0.6397059f);
                    RenderSettings.ambientEquatorColor = new Color(0.3044088f, 0.2980104f, 0.3823529f); 
                    RenderSettings.ambientGroundColor = new Color(0.2673551f, 0.2878937f, 0.3161765f);
                }
                else
                {
                    RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
                    RenderSettings.ambientSkyColor = new Color(0.5865052f, 0.7193189f, 0.8308824f);
                    RenderSettings.ambientEquatorColor = new Color(0.8455882f, 0.7706344f, 0.7025843f);
                    RenderSettings.ambientGroundColor = new Color(0.375f,0.375f, 0.375f);
                }
            }
        }
        catch
        {
        }

        // Runs after the try, so the ambient changes are passed on to global illumination even if
        // a step inside the try threw.
        DynamicGI.UpdateEnvironment();
    }

    /// <summary>
    /// Does nothing outside the static-skybox mode. It clears the current skybox and unloads unused
    /// assets before loading the new material, so the previous sky's textures can be released
    /// first. If a call throws, the catch loads index 0 from the same folder.
    /// </summary>
    private static void TrocaCeuAgoraDia(int idCeu)
    {
        if (!TemCeuEstatico()) return;
        try
        {
            RenderSettings.skybox = null;
            UnityEngine.Resources.UnloadUnusedAssets();
            RenderSettings.skybox = UnityEngine.Resources.Load("imgsSkyBoxDia/" + idCeu.ToString()) as Material;
        }
        catch
        {
            UnityEngine.Resources.UnloadUnusedAssets();
            RenderSettings.skybox = UnityEngine.Resources.Load("imgsSkyBoxDia/0") as Material;
        }

        // Saves the static indexCeu, not the argument. The two are the same when the caller is
        // DiaOuNoite or ClicouTrocaCeu, since both pass indexCeu.
        PlayerPrefs.SetInt("indexCeu", indexCeu);
        DynamicGI.UpdateEnvironment();
    }

    /// <summary>
    /// Follows the same steps as TrocaCeuAgoraDia, but uses the imgsSkyBoxNoite folder and saves
    /// indexCeuNoite.
    /// </summary>
    private static void TrocaCeuAgoraNoite(int idCeu)
    {
        if (!TemCeuEstatico()) return;

        try
        {
            RenderSettings.skybox = null;
            UnityEngine.Resources.UnloadUnusedAssets();
            RenderSettings.skybox = UnityEngine.Resources.Load("imgsSkyBoxNoite/" + idCeu.ToString()) as Material;
        }
        catch
        {
            UnityEngine.Resources.UnloadUnusedAssets();
            RenderSettings.skybox = UnityEngine.Resources.Load("imgsSkyBoxNoite/0") as Material;
        }

        PlayerPrefs.SetInt("indexCeuNoite", MEPCONTROL.indexCeuNoite);
        DynamicGI.UpdateEnvironment();
    }

    /// <summary>
    /// Follows the same steps as TrocaCeuAgoraDia, but uses the imgsSkyBoxDiaChuva folder and saves
    /// indexCeuChuva.
    /// </summary>
    private static void TrocaCeuAgoraChuva(int idCeu)
    {
        if (!TemCeuEstatico()) return;
        try
        {
            RenderSettings.skybox = null;
            UnityEngine.Resources.UnloadUnusedAssets();
            RenderSettings.skybox = UnityEngine.Resources.Load("imgsSkyBoxDiaChuva/" + idCeu.ToString()) as Material;
        }
        catch
        {
            UnityEngine.Resources.UnloadUnusedAssets();
            RenderSettings.skybox = UnityEngine.Resources.Load("imgsSkyBoxDiaChuva/0") as Material;
        }

        PlayerPrefs.SetInt("indexCeuChuva", indexCeuChuva);
        DynamicGI.UpdateEnvironment();
    }

    /// <summary>
    /// Each call switches between time and temperature, builds one TextCommand and queues it on the
    /// DotMatrix controller of every object tagged RelogiosDeRua. The hour has no leading zero and
    /// the minute always has two digits, so 9 h 5 min shows as "9:05". The temperature is
    /// truncated, so 24.7 shows as "24 C".
    /// </summary>
    void AtualizaRelogiosDeRua()
    {
        if (animarRelogiosDeRua == false) return;

        try
        {
            alternarHoraETemperatura = !alternarHoraETemperatura;

            // The tag search runs on every call, so clocks in scenes loaded later are included.
            GameObject[] textRelogiosDeRua = GameObject.FindGameObjectsWithTag("RelogiosDeRua");

            Leguar.DotMatrix.TextCommand comando = null;

            if (alternarHoraETemperatura)
            {
                // No enviro ele atualiza esses relogios por outra class
                if (UsarEnviro())
                {
                }
                else
                {
                    comando = new Leguar.DotMatrix.TextCommand(DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString("00"));
                }
            }
            else
            {
                comando = new Leguar.DotMatrix.TextCommand(((int)MEPCONTROL.temperaturaExterna).ToString() + " C");
            }

            // troca a imagem do dot matrix por todos
            foreach (var relo in textRelogiosDeRua)
            {
                // The same command object is added to every clock.
                relo.GetComponent<Leguar.DotMatrix.DotMatrix>().GetController().AddCommand(comando);
            }
        }
        catch { }
    }

    /// <summary>
    /// Coloca pra rodar o garbage colector
    /// </summary>
    private void RodaLimpeza()
    {
        // Skipped while any tiled or non-tiled scene load is being counted.
        if ((GerenciaTiles.contadorCenasCarregando == 0 && contadorCenasCarregandoNaoTiled == 0))
        {
            System.GC.Collect();
        }
    }
    private void RodaLimpeza2()
    {
        if ((GerenciaTiles.contadorCenasCarregando == 0 && contadorCenasCarregandoNaoTiled == 0))
        {
            // Also waits for both load counters to reach zero before unloading unused assets.
            Resources.UnloadUnusedAssets();
        }
    }

    public void CapturaScreenshot()
    {
        // The file name is the local year, month and day, a hyphen, then the hour, minute and
        // second, so two captures in the same second get the same name.
        string str = DateTime.Now.ToString("yyyyMMdd-HHmmss");
        ScreenCapture.CaptureScreenshot(pastaScreenshots + "/" + str + ".png");
    }

    public void CarregaModNumero(string numero)
    {
        // Builds the mod folder as persistentDataPath/mod/<numero>/ with modmepbus.ini inside it.
        // The coroutine runs on this MonoBehaviour, so it stops if this object is disabled or
        // destroyed.
        string caminho = Application.persistentDataPath + "/mod/" + numero + "/";
        string caminhoDoArquivoInicial = caminho + "modmepbus.ini";

        StartCoroutine(GetComponent<CarregaBusao>().CarregaBusaoAgora(caminhoDoArquivoInicial, caminho, this.entryPoint));
    }

    #region otimizacao_mobile

    // Somente para PC fraco
    public void PCMtoFraco()
    {
        // Turns shadows off, kills all cars, sets the car and pedestrian limits to 10 and resets
        // their counters, sets the far clip plane to 200 and disables four camera effects. It uses
        // cameraAtual, which is only assigned in Awake.
        QualitySettings.shadowDistance = 0;
        MEPAI_Traffic_System_Controller.MatarTodosCarros();
        MEPAI_Traffic_System_Controller.maxCars = 10;
        MEPAI_Traffic_System_Controller.currentCars = 0;
        MEPAI_Traffic_System_Controller.maxPeds = 10;
        MEPAI_Traffic_System_Controller.currentPeds = 0;
        MEPAI_Traffic_System_Controller.MatarTodosCarros();
        cameraAtual.farClipPlane = 200;
        GetComponent<Bloom>().enabled = false;
        GetComponent<ScreenSpaceAmbientOcclusion>().enabled = false;
        GetComponent<Tonemapping>().enabled = false;

        GetComponent<Antialiasing>().enabled = false;
    }
    #endregion

    /// <summary>
    /// Gives the sun Soft shadows when usarSombras is true and none otherwise. The try covers a sun
    /// that is unassigned or already destroyed.
    /// </summary>
    public void AplicaSombras()
    {
       try
        {
            if (MEPCONTROL.usarSombras)
            {
                this.lampadaSol.shadows = LightShadows.Soft;
            }
            else
            {
                this.lampadaSol.shadows = LightShadows.None;
            }
        }
        catch { 
        }
    }

    public void AlteraQualidadeSombras()
    {
        // Flips the day setting, copies it to the night setting and applies it straight away.
        // Nothing is written to PlayerPrefs here.
        MEPCONTROL.usarSombras = !MEPCONTROL.usarSombras;
        MEPCONTROL.usarSombrasDeNoite = MEPCONTROL.usarSombras;

        this.AplicaSombras();
    }

    public void AlternaLevel()
    {
        // Switches between build index 0 and 1. Any other loaded index goes to 0.
        if (Application.loadedLevel == 0)
        {
            Application.LoadLevel(1);
        }
        else
        {
            Application.LoadLevel(0);
        }
    }

    public void SairDoJogo()
    {
        Application.Quit();
    }

    /// <summary>
    /// Shows the message for qtTempoPraMostrar seconds, 10 by default. Cancelling the pending
    /// EscondeStatus first gives a newer message its full time, instead of having it hidden by the
    /// earlier timer.
    /// </summary>
    public void MostraStatus(string msgPraMostrar, float qtTempoPraMostrar = 10)
    {
        try
        {
            textoStatus.text = msgPraMostrar;
            textoStatus.enabled = true;
            CancelInvoke("EscondeStatus");
            Invoke("EscondeStatus", qtTempoPraMostrar);
        }
        catch { }
    }

    private void EscondeStatus()
    {
        textoStatus.enabled = false;
    }

    /// <summary>
    /// Sets the resolution captured in Awake back in full screen.
    /// </summary>
    void OnDestroy()
    {
        // troca de volta a resolucao ao fechar o jogo
        Screen.SetResolution(resolucaoInicialW, resolucaoInicialH, true);
    }

    // A few options that had to be set before the game starts
    void Awake()
    { 
        // Awake runs before Start. Each PlayerPrefs read below uses its second argument as the
        // value when the key has never been saved.
        transformCamera = Camera.main.transform;
        this.cameraAtual = GetComponent<Camera>();

        // inicia com a distancia visível
        this.cameraAtual.farClipPlane = PlayerPrefs.GetInt("distanciaVisivel", 150);

        // inicia com o tipo do antialiasing
        tipoAntiAliasing = PlayerPrefs.GetInt("tipoAntiAliasing", 1);

        // efeitos
        MEPCONTROL.usarEfeitos = (tiposEfeios)PlayerPrefs.GetInt("usarEfeitos", 0);
        // Flags are stored as ints, where 1 means true and any other value means false.
        MEPCONTROL.usarAO = PlayerPrefs.GetInt("usarAO", 0) == 1;
        
        otimizarEspelhos = true;
        MEPCONTROL.usarReflexos = PlayerPrefs.GetInt("usarReflexos", 0) == 1;
        MEPCONTROL.usarSombras = PlayerPrefs.GetInt("usarSombras", 0) == 1;
        MEPCONTROL.usarSombrasDeNoite = PlayerPrefs.GetInt("usarSombrasDeNoite", 0) == 1;
        this.usarAntialiasing = PlayerPrefs.GetInt("usarAntialiasing", 0) == 1;
        MEPCONTROL.usarXFrameAccelerator = PlayerPrefs.GetInt("usarXFrameAccelerator", 0) == 1;
        
        MEPCONTROL.usarFog = PlayerPrefs.GetInt("usarFog", 0) == 1;
        MEPCONTROL.EhNoite = PlayerPrefs.GetInt("jogarANoite", 0) == 1;

        MEPCONTROL.usarArvores3D = PlayerPrefs.GetInt("arvores3D", 0) == 1;
        MEPCONTROL.usarCobrador = PlayerPrefs.GetInt("usarCobrador", 0) == 1;
        MEPCONTROL.usarPlacas = PlayerPrefs.GetInt("usarPlacas", 0) == 1;

        usarParticulasJogador = PlayerPrefs.GetInt("particulasJogador", 1) == 1;
        // Scenery particles follow the same setting as player particles.
        usarParticulasCenario = usarParticulasJogador;
        MEPCONTROL.jogarTempoLocal = false;

        #region configuracoes da direcao do onibus
        // The "otimizarF1" key defaults to 1, so bus lite is on unless a different value has been
        // stored.
        MEPCONTROL.usarBusLite = PlayerPrefs.GetInt("otimizarF1", 1) == 1;


        MEPCONTROL.usarBusManual = PlayerPrefs.GetInt("usarCambioManual", 0) == 1;
        MEPCONTROL.usarEmbreagem = PlayerPrefs.GetInt("usarEmbreagem", 0) == 1;

        MEPCONTROL.suavizarAceleracao = PlayerPrefs.GetInt("suavizarAceleracao", 1) == 1;
        MEPCONTROL.iniciarComBusLigadoEngatado = true;

        // The default is the current static value, which is 1.0 on a first run. A stored 0.8 makes
        // the Ativado flag false, while 1.0 or 1.5 makes it true.
        MEPCONTROL.multiplicadorFreioVolante = PlayerPrefs.GetFloat("multiplicadorFreioVolante", MEPCONTROL.multiplicadorFreioVolante);
        if (MEPCONTROL.multiplicadorFreioVolante >= 1)
        {
            MEPCONTROL.multiplicadorFreioVolanteAtivado = true;
        }
        else
        {
            MEPCONTROL.multiplicadorFreioVolanteAtivado = false;
        }
        #endregion

        // configura mostrar fps
        MEPCONTROL.mostrarInfo = PlayerPrefs.GetInt("mostrarFPS", 0) == 1;

        // Carrega a porcentagem de passageiros
        porcentagemPassageiros = PlayerPrefs.GetInt("porcentagemPassageiros", 100) * 0.01f;

        // carrega o tipo de clima
        switch (PlayerPrefs.GetInt("tipoAmbiente", 0))
        {
            // Stored values 0, 1 and 2 all select SimplesStaticSkybox, and other values keep the
            // current one. As far as this code goes, tipoAmbiente therefore stays
            // SimplesStaticSkybox.
            case 0: MEPCONTROL.tipoAmbiente = TipoDataHoraClima.SimplesStaticSkybox; break;
            case 1: MEPCONTROL.tipoAmbiente = TipoDataHoraClima.SimplesStaticSkybox; break;
            case 2: MEPCONTROL.tipoAmbiente = TipoDataHoraClima.SimplesStaticSkybox; break;
            default: break;
        }

        // luz leve em todos os setups que apaga as luzes que não for nightlights falso
        // mas principalmente tem que ligar essa se nao for enviro
        if (TemLuzReal())
        {
            MEPCONTROL.usarLuzLeveNoBusao = false;
        }
        else
        {
            MEPCONTROL.usarLuzLeveNoBusao = true;
        }

        // reflexos SSR desativa se for do busless
        MEPCONTROL.usarReflexosSSR = false;
        if (usarReflexos && TemLuzReal() && TahUsandoEfeitos())
        {
            MEPCONTROL.usarReflexosSSR = false;
        }

        // chove ou nao
        MEPCONTROL.userQuerChuva = PlayerPrefs.GetInt("tahChovendo", 0) == 1;
        // Rain starts as whatever the user chose.
        MEPCONTROL.TahChovendo = MEPCONTROL.userQuerChuva;

        // tipo de efeito de chuva
        MEPCONTROL.TipoChuva = 1;

        // Skys
        MEPCONTROL.indexCeu = PlayerPrefs.GetInt("indexCeu", 0);

        MEPCONTROL.indexCeuNoite = PlayerPrefs.GetInt("indexCeuNoite", 0);
        MEPCONTROL.indexCeuChuva = PlayerPrefs.GetInt("indexCeuChuva", 0);

        // graficos mais simples x mais complicados
        this.usarCorAmbienteBaseadaNoCeu = PlayerPrefs.GetInt("graficosMaisSimples", 1) == 0;

        // Real lights use deferred lighting; every other mode uses forward rendering.
        if (TemLuzReal())
        {
            this.cameraAtual.renderingPath = RenderingPath.DeferredLighting;
        }
        else
        {
            this.cameraAtual.renderingPath = RenderingPath.Forward;
        }

        // A GerenciaTiles in the scene marks the map as continuous. Lamps are pruned here only on
        // maps that are not continuous.
        this.scriptGerenciadorDetiles = (GerenciaTiles)FindObjectOfType(typeof(GerenciaTiles));
        if (this.scriptGerenciadorDetiles)
        {
            ehMapaContinuo = true;
        }
        else
        {
            ehMapaContinuo = false;
        }

        // apaga/acende as luzes nightlights geral
        if (!ehMapaContinuo)
        {
            MEPCONTROL.AtualizaLuzesDaRua();
        }

        // configura resolucao
        if (resolucaoInicialW == 0)
        {
            resolucaoInicialW = Screen.currentResolution.width;
            resolucaoInicialH = Screen.currentResolution.height;
        }

        // The choices are 0 for native, 1 for native divided by 1.3, 2 for half and 3 for a
        // quarter, all in full screen. For example, 1920x1080 with choice 1 gives 1476x830 after
        // truncation. Choices 1 to 3 do nothing while XFrame is on, and values above 3 change
        // nothing.
        int qualRes = PlayerPrefs.GetInt("resolucao", 0);
        switch (qualRes)
        {
            case 0:
                Screen.SetResolution(resolucaoInicialW, resolucaoInicialH, true);
                break;

            case 1:
                if (!usarXFrameAccelerator) Screen.SetResolution((int)(resolucaoInicialW / 1.3f), (int)(resolucaoInicialH / 1.3f), true);
                break;

            case 2:
                if (!usarXFrameAccelerator) Screen.SetResolution(resolucaoInicialW / 2, resolucaoInicialH / 2, true);
                break;

            case 3:
                if (!usarXFrameAccelerator) Screen.SetResolution(resolucaoInicialW / 4, resolucaoInicialH / 4, true);
                break;
        }

        // aplica os efeitos aqui
        this.AplicaEfeitosCamera();
        this.AtivaXFrameAccelerator();
    }

    /// <summary>
    /// When the accelerator is on, this turns off MSAA and adds an XFrameManager using adaptive
    /// downsampling. It aims for 25 FPS, uses a downsampling of 0.5 whether the camera is moving or
    /// still, sets antialias to 2 and leaves shadows and pixel lights alone. The try absorbs a
    /// failure to add or configure the manager.
    /// </summary>
    private void AtivaXFrameAccelerator()
    {
        if (MEPCONTROL.usarXFrameAccelerator)
        {
            // antialising
            GetComponent<Camera>().allowMSAA = false;

            try
            {
                XFrameEffect.XFrameManager xf = GetComponent<Camera>().gameObject.AddComponent<XFrameEffect.XFrameManager>();

                xf.method = XFrameEffect.XFRAME_DOWNSAMPLING_METHOD.AdaptativeDownsampling;

                xf.targetFPS = 25;
                xf.downsampling = 0.5f;
                xf.staticCameraDownsampling = 0.5f;
                xf.manageShadows = false;
                xf.reducePixelLights = false;
                xf.antialias = 2;

            }
            catch { }
        }
    }

    private void AplicaEfeitosCamera()
    {
        // Os mesmos quatro efeitos que o PCMtoFraco desliga
        try { GetComponent<Bloom>().enabled = TahUsandoEfeitos(); } catch { }
        // Each effect has its own try, so a missing component only skips that one effect. Bloom
        // and tonemapping follow TahUsandoEfeitos, ambient occlusion follows usarAO and
        // antialiasing follows usarAntialiasing.
        try { GetComponent<Tonemapping>().enabled = TahUsandoEfeitos(); } catch { }
        try { GetComponent<ScreenSpaceAmbientOcclusion>().enabled = usarAO; } catch { }
        try { GetComponent<Antialiasing>().enabled = usarAntialiasing; } catch { }
    }

    /// <summary>
    /// Destroys every object carrying the tag. Because the method is static, other scripts can call
    /// it without an instance.
    /// </summary>
    public static void DestroiLampadasFakes()
    {
        GameObject[] lampadas = GameObject.FindGameObjectsWithTag(strNightlights);
        foreach (GameObject lampada in lampadas)
        {
            try
            {
                Destroy(lampada);
            }
            catch { }
        }
    }

    public static void DestroiLampadasReais()
    {
        GameObject[] lampadas = GameObject.FindGameObjectsWithTag(strNightlightsRealLights);
        foreach (GameObject lampada in lampadas)
        {
            try
            {
                Destroy(lampada);
            }
            catch { }
        }
    }

    /// <summary>
    /// Chama quando passa pelo botão de liga desliga luz na parte de configurações
    /// </summary>
    public static void AtualizaLuzesDaRuaEmTempoReal(bool ehPraAtivar)
    {
        // Liga ou desliga as luzes e os renderers das lâmpadas do tipo que o AtualizaLuzesDaRua
        // manteve; os objetos seguem ativos para serem achados pela tag de novo
        foreach (GameObject lampada in GameObject.FindGameObjectsWithTag(TemLuzReal() ? strNightlightsRealLights : strNightlights))
        {
            // GetComponentsInChildren includes components on the lamp itself, and by default it
            // skips inactive children.
            foreach (Light luz in lampada.GetComponentsInChildren<Light>()) luz.enabled = ehPraAtivar;
            foreach (Renderer r in lampada.GetComponentsInChildren<Renderer>()) r.enabled = ehPraAtivar;
        }
    }

    /// <summary>
    /// Keeps the lamps that match the current lighting mode and destroys the other group. Awake
    /// calls this only for maps that are not continuous.
    /// </summary>
    public static void AtualizaLuzesDaRua()
    {
        if (MEPCONTROL.TemLuzReal())
        {
            MEPCONTROL.DestroiLampadasFakes();
        }
        else
        {
            MEPCONTROL.DestroiLampadasReais();
        }
    }

    public static bool TahUsandoEfeitos()
    {
        return MEPCONTROL.usarEfeitos != tiposEfeios.Nenhum;
    }

    /// <summary>
    /// For each of the three modes, exactly one of UsarEnviro and TemCeuEstatico is true, and
    /// TemLuzReal is true only for EnviroComLuzReal.
    /// </summary>
    public static bool UsarEnviro()
    {
        return MEPCONTROL.tipoAmbiente == MEPCONTROL.TipoDataHoraClima.EnviroComLuzReal || MEPCONTROL.tipoAmbiente == MEPCONTROL.TipoDataHoraClima.EnviroSemLuzReal;
    }

    public static bool TemLuzReal()
    {
        return MEPCONTROL.tipoAmbiente == MEPCONTROL.TipoDataHoraClima.EnviroComLuzReal;
    }

    public static bool TemCeuEstatico()
    {
        return MEPCONTROL.tipoAmbiente == TipoDataHoraClima.SimplesStaticSkybox;
    }

    public void TrocaCena(string nomeDaCena)
    {
        // Hands the scene name to the DPLoadScreen singleton, with "LoadScreen" as the loading
        // scene.
        DPLoadScreen.Instance.LoadLevel(nomeDaCena, false, "LoadScreen");
    }

    public static bool apertandoTeclaModificadoraGeral()
    {
        return apertandoAlt || apertandoShift || apertandoCtrl;
    }

    /// <summary>
    /// Troca a imagem do ceu no modo estatico
    /// </summary>
    public static void ClicouTrocaCeu()
    {
        // Night comes before rain, and rain before day. The chosen index goes up by one and
        // returns to 0 past its maximum; for example, indexCeuNoite 2 becomes 3, which is above 2,
        // so it becomes 0. That sky is then applied and saved.
        if (!TemCeuEstatico()) return;

        if (EhNoite)
        {
            indexCeuNoite++;
            if (indexCeuNoite > maxIndexCeuNoite) indexCeuNoite = 0;
            TrocaCeuAgoraNoite(indexCeuNoite);
        }
        else if (TahChovendo)
        {
            indexCeuChuva++;
            if (indexCeuChuva > maxIndexCeuChuva) indexCeuChuva = 0;
            TrocaCeuAgoraChuva(indexCeuChuva);
        }
        else
        {
            indexCeu++;
            if (indexCeu > maxIndexCeu) indexCeu = 0;
            TrocaCeuAgoraDia(indexCeu);
        }
    }
}
