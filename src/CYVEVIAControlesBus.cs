/*
 * Runs a bus's cab controls and its saved counters. Start picks up the EVP or VP physics
 * components according to scriptCarroTipo and sets the VP gearbox and clutch from MEPCONTROL. It
 * then restores the seat and the animated parts from PlayerPrefs, creates one AudioSource per
 * clip, and sets the starting power, gear and handbrake. FixedUpdate measures speed and distance,
 * while Update reads the keyboard, spins the turnstile and blinks the indicators. When something
 * changes, the flags are set first; helpers then rotate parts on local X, switch emission on
 * per-object materials and push engine, gear and handbrake to the EVP input. OnDestroy and
 * OnApplicationQuit write distance, counts and part states back to PlayerPrefs.
 */
using UnityEngine;
using System;




#pragma warning disable 0618

public partial class CYVEVIAControlesBus : MonoBehaviour
{
    // Tipo de controle e scripts do veículo
    public tipoControleCarro scriptCarroTipo;
    public EVP.VehicleController scriptDirigivel;
    public EVP.VehicleAudioCyvevia scriptAudio;
    public EVP.VehicleStandardInputCyvevia scriptInput;
    public VPVehicleController scriptDirigivelVP;
    public VPAudio scriptAudioVP;
    public VPStandardInputCyvevia scriptInputVP;
    public VehiclePhysics.VehicleBase vpBase;
    public CyveviaMobileControls scriptMobileControls;
    public CYVEVIACtrlPortasPeds scritptPortas;
    public TrocaItinerario scriptLetreiro;
    public VozesPassageiros scriptVoz;
    public cobradorFala scriptCobrador;
    /// <summary>
    /// Set in Start from whether a VozesPassageiros exists anywhere in the scene, not only on this
    /// bus.
    /// </summary>
    private bool temScriptVoz;

    // Configurações do ônibus
    public bool ehMod;
    /// <summary>
    /// Overwritten in Start from MEPCONTROL.usarBusManual, so the inspector value doesn't last. It
    /// decides whether the gear shows on the lever or on the automatic-gearbox button renderers.
    /// </summary>
    public bool ehCambioManual;
    public bool temArCondicionado;
    public bool temCobrador;
    public Transform posCobrador;
    /// <summary>
    /// When set, AjeitaPecasAnimadasNoInicio moves child transforms whose names carry a wheel tag
    /// under the matching parentRoda transform.
    /// </summary>
    public bool ConfigurarRodasRuntime;
    public bool temAnjoDaGuarda;

    // Estado do ônibus
    public bool onibusLigado;
    /// <summary>
    /// Key M keeps this equal to onibusLigado. AtualizaChaveIgnicao turns the key one step for each
    /// of the two flags.
    /// </summary>
    public bool motorLigado;
    /// <summary>Marcha do câmbio: 0 neutro, 1 drive, 2 ré.</summary>
    public int NDR;
    /// <summary>
    /// Sent to the EVP input by PassaEstadoAoInput. Its panel lamp lights only while the bus is
    /// also powered.
    /// </summary>
    public bool freioDeMaoAtivado;
    /// <summary>
    /// Rigidbody speed in km/h, refreshed each physics step. It keeps its old value if corpoRigido
    /// is missing.
    /// </summary>
    public float speedkmh;
    /// <summary>
    /// True below 0.5 km/h. FixedUpdate reads it before recomputing it, so during the distance step
    /// it describes the previous step.
    /// </summary>
    public bool tahParado;
    public float temperaturaInterna;
    /// <summary>
    /// Outside temperature plus 3, set in Start only for buses with air conditioning.
    /// </summary>
    public float temperaturaInternaNatural;

    // Distância e catraca
    public float distPercorrida;
    /// <summary>
    /// Grows by the same amount as distPercorrida on each moving step, in world units. Only this
    /// total is saved, under a key starting with DPT_.
    /// </summary>
    public float distPercorridaTotal;
    public int qtdeCatracadosSessao;
    /// <summary>
    /// Saved per bus under a Catracados_ key. qtdeCatracadosGeral is saved under one key shared by
    /// all buses.
    /// </summary>
    public int qtdeCatracadosEsteBusTotal;
    public int qtdeCatracadosGeral;
    /// <summary>
    /// Suffix of the per-bus distance and turnstile keys written by Salva.
    /// </summary>
    private string strNomeDoBusAtual;

    // Física
    public Rigidbody corpoRigido;
    public ConfigurableJoint jointArticulado1;
    public float massaPadraoDoBusao;

    // Rodas
    public WheelCollider wcL1, wcL2, wcL3, wcL4;
    public WheelCollider wcR1, wcR2, wcR3, wcR4;
    /// <summary>
    /// Suspension distance of each wheel collider as read in Start. Any unassigned collider leaves
    /// its value at zero.
    /// </summary>
    private float wcl1y, wcl2y, wcl3y, wcl4y;
    private float wcr1y, wcr2y, wcr3y, wcr4y;
    public Transform parentRodaE1, parentRodaE2, parentRodaE3;
    public Transform parentRodaD1, parentRodaD2, parentRodaD3;

    // Câmeras e espelhos
    public Transform posicaoCamF1;
    public GameObject camEspEsq;
    public GameObject camEspDir;
    public GameObject camEspMeio;
    public bool usarEspelhoEsq;
    public bool usarEspelhoDir;
    public bool usarEspelhoMeio;
    private Camera cameraAtual;
    private GameObject refProbe;

    // Efeitos
    public ParticleSystem fumacaEscapamento;

    // Sons
    public AudioSource ASsomLigandoEletrica;
    public AudioSource ASsomDesligandoEletrica;
    public AudioSource ASsomLigandoMotor;
    public AudioSource ASsomDesligandoMotor;
    public AudioSource ASsomValidador;
    public AudioSource ASsomCatraca;
    public AudioSource ASsomCampainha;
    public AudioSource ASsomFreioPisada;
    /// <summary>
    /// CriaOsAudioSources gives each clip its own AudioSource; a null clip still gets a source,
    /// just with no clip.
    /// </summary>
    public AudioClip somLigandoEletrica, somDesligandoEletrica, somLigandoMotor, somDesligandoMotor, somValidador, somCatraca, somCampainha, somFreioPisada;
    public bool usarMultiSomFreoPisada;
    public AudioClip[] multiSomFreioPisada;
    public int qtdeMultiSomFreioPisada;

    // Catraca animada (ATU1)
    public bool animarCatracaATU1;
    /// <summary>
    /// Seconds the turnstile takes to turn 120 degrees while it animates; Update derives its spin
    /// speed from this.
    /// </summary>
    public float tempoResetCatracaATU1 = 0.5f;
    public bool podeAnimarCatracaATU1;
    public bool jaResetouCatracaATU1;

    // Campainha e cobrador
    public bool jaTocouCampainha;
    public bool cobradorJaAvisouQueDesceuTodoMundo;

    // Cores
    public Color corBranco = Color.white;
    public Color corMeio = new Color(0.5f, 0.5f, 0.5f);

    // Texturas acesas
    public Texture imgPainelAceso;
    public Texture imgFundoPainelAceso;
    public Texture imgInteriorAceso;
    public Texture imgPonteirosAcesos;
    public Texture texLanternasExtAcesas;
    public Texture texLampadasAcesa;
    public Texture texBotoesCambio;

    // Luzes
    public Light[] luzesDoBusao;
    public bool farolAltoAceso;
    public bool farolBaixoAceso;
    public bool luzInterna1Ativada;
    public bool luzInterna2Ativada;
    public bool luzInterna3Ativada;
    public GameObject objLuzEletricaLigada;
    public GameObject objLuzEletricaLigadaT1;
    public GameObject objLuzInternaUnicaMobile;
    public GameObject objLuzInternaUnicaMobileF1;
    public GameObject objLuzInternaUnicaMobileT1;
    public GameObject objluzInterna1, objluzInterna1F1, objluzInterna1T1;
    public GameObject objluzInterna2, objluzInterna2F1, objluzInterna2T1;
    public GameObject objluzInterna3, objluzInterna3F1, objluzInterna3T1;

    // Setas e pisca-alerta
    public bool setaEsquerdaAtivada;
    public bool setaDireitaAtivada;
    public bool piscaAlertaAtivado;
    public bool acabouDeDesativarAsSetas;
    /// <summary>
    /// Length in seconds of each lit phase and each dark phase of the blink.
    /// </summary>
    public float intervaloDasSetas = 1f;
    /// <summary>
    /// +1 for left, -1 for right and 0 for neither, as last set by AtualizaSetaAnimada.
    /// </summary>
    private float setaFoiProLado;
    /// <summary>
    /// Seconds accumulated while any indicator blinks. Its whole-number quotient by
    /// intervaloDasSetas picks the lit or dark phase.
    /// </summary>
    private float contadorResetSetas;
    public GameObject objluzSetaEsquerda, objluzSetaEsquerdaF1;
    public GameObject objluzSetaDireita, objluzSetaDireitaF1;

    // Limpadores
    public bool limpadoresAtivados;
    public bool animarLimpadoresNovoAWIP;
    public Behaviour[] limpadoresAWIP;
    /// <summary>
    /// Number of wiper behaviours handled at start; only index 0 is left enabled.
    /// </summary>
    public int qtdeLimpadoresAnimados;

    // Janelas, tampões e parasol
    public bool janelasAWBKabertas;
    public bool janelasAWFRabertas;
    public bool janelasAWDabertas;
    public bool tampaoAEM1aberto;
    public bool parasolAtivadoASU;

    // Painel - volante e ponteiros
    public GameObject pecaVolante, pecaVolanteF1;
    public GameObject pntVelocidade, pntVelocidadeF1;
    public GameObject pntRPM, pntRPMF1;
    public GameObject pntNaoAnimados, pntNaoAnimadosF1;
    public GameObject pntVelocidadeMax, pntVelocidadeMeio;
    public GameObject pntRPMMax, pntRPMMeio;
    private Transform transformVolante, transformVolanteF1;
    private Transform transformPntVelocidade, transformPntVelocidadeF1;
    private Transform transformPntRPM, transformPntRPMF1;
    /// <summary>
    /// Local rotations of the needle at rest, at midpoint and at maximum, read once in Start.
    /// </summary>
    private Quaternion rotLocalPntVelocidadeStart, rotLocalPntVelocidadeMaximo, rotLocalPntVelocidadeMid;
    private Quaternion rotLocalPntRPMStart, rotLocalPntRPMMaximo, rotLocalPntRPMMid;

    // Painel - ponteiros novos (PNSPD / PNRPM / PPSD / PPRPM)
    public Transform PNSPDtransformPonteiroVelocidade;
    public Transform PNRPMtransformPonteiroRPM;
    /// <summary>
    /// True only when the new-style speed needle was assigned; decided in
    /// AjeitaPecasAnimadasNoInicio.
    /// </summary>
    private bool usarPNSPD;
    private bool usarPNRPM;
    /// <summary>
    /// The needle's local Euler angles at start, kept as its zero reading.
    /// </summary>
    private Vector3 PNSPDstartEulerAngles;
    private Vector3 PNRPMstartEulerAngles;
    public bool animarVelocidadeNovoPPSD;
    public MeshRenderer[] ponteirosVelocidadePPSD;
    public bool animarRPMNovoPPRPM;
    public MeshRenderer[] ponteirosRPMPPRPM;

    // Câmbio automático (botões)
    public Renderer cambioAAUDXON, cambioAAUDXOFF;
    public Renderer cambioAAUNXON, cambioAAUNXOFF;
    public Renderer cambioAAURXON, cambioAAURXOFF;

    // Objetos iluminados - principal
    public GameObject texLanternasAcesas;
    public GameObject texObjetosAcesosBusaoLigado;
    public GameObject texObjLuzFarolAlto;
    public GameObject texObjLuzFarolBaixo;
    public GameObject texObjSetasE;
    public GameObject texObjSetasD;
    public GameObject texObjSetasRe;
    public GameObject texObjSetasFreio;
    public GameObject texObjSetasFreio2;
    public GameObject texObjLuzInterna1;
    public GameObject texObjLuzInterna2;
    public GameObject texObjLuzInterna3;
    public GameObject texObjParadaSolicitada;

    // Objetos iluminados - T1
    public GameObject texLanternasAcesasT1;
    public GameObject texObjetosAcesosBusaoLigadoT1;
    public GameObject texObjLuzFarolAltoT1;
    public GameObject texObjLuzFarolBaixoT1;
    public GameObject texObjSetasET1;
    public GameObject texObjSetasDT1;
    public GameObject texObjSetasReT1;
    public GameObject texObjSetasFreioT1;
    public GameObject texObjSetasFreio2T1;
    public GameObject texObjLuzInterna1T1;
    public GameObject texObjLuzInterna2T1;
    public GameObject texObjLuzInterna3T1;
    public GameObject texObjParadaSolicitadaT1;

    // Objetos iluminados - F1
    public GameObject texLanternasAcesasF1;
    public GameObject texObjetosAcesosBusaoLigadoF1;
    public GameObject texObjLuzFarolAltoF1;
    public GameObject texObjLuzFarolBaixoF1;
    public GameObject texObjSetasEF1;
    public GameObject texObjSetasDF1;
    public GameObject texObjSetasReF1;
    public GameObject texObjSetasFreioF1;
    public GameObject texObjSetasFreio2F1;
    public GameObject texObjLuzInterna1F1;
    public GameObject texObjLuzInterna2F1;
    public GameObject texObjLuzInterna3F1;
    public GameObject texObjParadaSolicitadaF1;

    // Painel - objetos iluminados
    public GameObject texPainelAceso, texPainelAcesoF1;
    public GameObject texPaiSetas, texPaiSetasF1;
    public GameObject texPaiSetasD, texPaiSetasDF1;
    public GameObject texPaiSetasE, texPaiSetasEF1;
    public GameObject texPaiBateria, texPaiBateriaF1;
    public GameObject texPaiFreioMaoLuz, texPaiFreioMaoLuzF1;
    public GameObject texPaiFarolBaixo, texPaiFarolBaixoF1;
    public GameObject texPaiFarolAlto, texPaiFarolAltoF1;
    public GameObject texPaiParadaSolicitada, texPaiParadaSolicitadaF1;
    public GameObject texPaiFreio;

    // Materiais (instâncias por objeto) - principal
    private Material MAtexLanternasAcesas;
    /// <summary>
    /// Per-object materials switched by ProcessaMaterialIluminado. A null one is skipped, so a lamp
    /// without a material just stays as modeled.
    /// </summary>
    private Material MAtexObjetosAcesosBusaoLigado;
    private Material MAtexObjLuzFarolAlto;
    private Material MAtexObjLuzFarolBaixo;
    private Material MAtexObjSetasE;
    private Material MAtexObjSetasD;
    private Material MAtexObjSetasRe;
    private Material MAtexObjSetasFreio;
    private Material MAtexObjSetasFreio2;
    private Material MAtexObjLuzInterna1;
    private Material MAtexObjLuzInterna2;
    private Material MAtexObjLuzInterna3;
    private Material MAtexObjParadaSolicitada;

    // Materiais - T1
    private Material MAtexLanternasAcesasT1;
    private Material MAtexObjetosAcesosBusaoLigadoT1;
    private Material MAtexObjLuzFarolAltoT1;
    private Material MAtexObjLuzFarolBaixoT1;
    private Material MAtexObjSetasET1;
    private Material MAtexObjSetasDT1;
    private Material MAtexObjSetasReT1;
    private Material MAtexObjSetasFreioT1;
    private Material MAtexObjSetasFreio2T1;
    private Material MAtexObjLuzInterna1T1;
    private Material MAtexObjLuzInterna2T1;
    private Material MAtexObjLuzInterna3T1;
    private Material MAtexObjParadaSolicitadaT1;

    // Materiais - F1
    private Material MAtexLanternasAcesasF1;
    private Material MAtexObjetosAcesosBusaoLigadoF1;
    private Material MAtexObjLuzFarolAltoF1;
    private Material MAtexObjLuzFarolBaixoF1;
    private Material MAtexObjSetasEF1;
    private Material MAtexObjSetasDF1;
    private Material MAtexObjSetasReF1;
    private Material MAtexObjSetasFreioF1;
    private Material MAtexObjSetasFreio2F1;
    private Material MAtexObjLuzInterna1F1;
    private Material MAtexObjLuzInterna2F1;
    private Material MAtexObjLuzInterna3F1;
    private Material MAtexObjParadaSolicitadaF1;

    // Materiais - painel e ponteiros
    private Material MApntVelocidade, MApntVelocidadeF1;
    private Material MApntRPM, MApntRPMF1;
    private Material MApntNaoAnimados, MApntNaoAnimadosF1;
    private Material MAtexPainelAceso, MAtexPainelAcesoF1;
    private Material MAtexPaiSetas, MAtexPaiSetasF1;
    private Material MAtexPaiSetasD, MAtexPaiSetasDF1;
    private Material MAtexPaiSetasE, MAtexPaiSetasEF1;
    private Material MAtexPaiBateria, MAtexPaiBateriaF1;
    private Material MAtexPaiFreioMaoLuz, MAtexPaiFreioMaoLuzF1;
    private Material MAtexPaiFarolBaixo, MAtexPaiFarolBaixoF1;
    private Material MAtexPaiFarolAlto, MAtexPaiFarolAltoF1;
    private Material MAtexPaiParadaSolicitada, MAtexPaiParadaSolicitadaF1;
    private Material MAtexPaiFreio;

    // Materiais - câmbio automático
    private Material MAtexcambioAAUDXON, MAtexcambioAAUDXOFF;
    private Material MAtexcambioAAUNXON, MAtexcambioAAUNXOFF;
    private Material MAtexcambioAAURXON, MAtexcambioAAURXOFF;

    // Peças que giram no eixo X local: alavancas, chave, janelas, tampões, parasol e catraca
    public Transform alavancaSeta, chaveIgnicao, alavancaCambio;
    public Transform pecaAWBK, pecaAWFR, pecaAWD, pecaAEM1, pecaASU, pecaCatracaATU1;
    /// <summary>
    /// Degrees each lever, key, window, cover, sun visor or turnstile step turns away from rest
    /// about local X.
    /// </summary>
    public float anguloPecas = 45f;
    /// <summary>
    /// Position at the end of the last physics step; FixedUpdate measures travel from here.
    /// </summary>
    private Vector3 ultimaPosicao;


    void Start()
    {
        // Set before the VP block below, which reads it to choose the gearbox.
        ehCambioManual = MEPCONTROL.usarBusManual;
        // Entrega-se à origem flutuante da câmera e aos textos de FPS
        try { Camera.main.GetComponent<FloatingOrigin>().scriptJogador = this; } catch { }
        foreach (FPSDisplay f in FindObjectsOfType<FPSDisplay>())
        {
            f.ctrlBus = this;
            f.jaAchouCtrlBus = true;
        }

        // Only the controller family chosen in the inspector is looked up. The other family's
        // fields keep their inspector values.
        if (scriptCarroTipo == tipoControleCarro.EASYPORTS)
        {
            try { scriptDirigivel = GetComponent<EVP.VehicleController>(); } catch { }
            try { scriptAudio = GetComponent<EVP.VehicleAudioCyvevia>(); } catch { }
            try { scriptInput = GetComponent<EVP.VehicleStandardInputCyvevia>(); } catch { }
        }

        if (scriptCarroTipo == tipoControleCarro.VPPRO)
        {
            try { scriptDirigivelVP = GetComponent<VPVehicleController>(); } catch { }
            try { scriptAudioVP = GetComponent<VPAudio>(); } catch { }
            try { scriptInputVP = GetComponent<VPStandardInputCyvevia>(); } catch { }
            try { vpBase = GetComponent<VehiclePhysics.VehicleBase>(); } catch { }

            // Mods keep their own gearbox and clutch. Other buses take them from global settings:
            // manual gets a disk clutch only when MEPCONTROL.usarEmbreagem is set and a torque
            // converter otherwise; automatic always gets a torque converter.
            if (!ehMod)
            {
                if (ehCambioManual)
                {
                    scriptDirigivelVP.gearbox.type = VehiclePhysics.Gearbox.Type.Manual;
                    if (MEPCONTROL.usarEmbreagem)
                        scriptDirigivelVP.clutch.type = VehiclePhysics.Engine.ClutchType.DiskFriction;
                    else
                        scriptDirigivelVP.clutch.type = VehiclePhysics.Engine.ClutchType.TorqueConverter;

                }
                else
                {
                    scriptDirigivelVP.gearbox.type = VehiclePhysics.Gearbox.Type.Automatic;
                    scriptDirigivelVP.clutch.type = VehiclePhysics.Engine.ClutchType.TorqueConverter;
                }
            }
        }








        try
        {
            // A bus that has only the panel texture also uses it as the lit panel background.
            if (imgFundoPainelAceso == null && imgPainelAceso != null)
            {
                imgFundoPainelAceso = imgPainelAceso;

            }
        }
        catch { }


        // Seeds the distance origin before the first FixedUpdate. Otherwise the first step would
        // count the distance from the world origin, since ultimaPosicao starts at zero.
        AcertaUltimaPosicao();

        LoadBancoPosicoes();

        // If a needle or a marker object is missing, the exception leaves the remaining rotations
        // of this group at their defaults. The RPM group below is tried on its own.
        try
        {
            rotLocalPntVelocidadeStart = transformPntVelocidade.localRotation;
            rotLocalPntVelocidadeMaximo = pntVelocidadeMax.transform.localRotation;
            rotLocalPntVelocidadeMid = pntVelocidadeMeio.transform.localRotation;
        }
        catch { }

        try
        {
            rotLocalPntRPMStart = transformPntRPM.localRotation;
            rotLocalPntRPMMaximo = pntRPMMax.transform.localRotation;
            rotLocalPntRPMMid = pntRPMMeio.transform.localRotation;
        }
        catch { }

        // Runs on every Start and points the ASsom fields at new sources, replacing any sources
        // assigned in the inspector.
        CriaOsAudioSources();

        try
        {
            // With EASYPORTS, the mobile engine buttons are hidden. The bus then starts either
            // powered in drive with the handbrake off, when MEPCONTROL.iniciarComBusLigadoEngatado
            // is set, or off in neutral with the handbrake on. Other types start off with the
            // handbrake on and NDR left as it was. A null scriptMobileControls throws before any
            // of this, leaving the inspector state.
            if (scriptCarroTipo == tipoControleCarro.EASYPORTS)
            {
                scriptMobileControls.DesativaBotoesLigaDesligaMotor();
                if (MEPCONTROL.iniciarComBusLigadoEngatado)
                {
                    onibusLigado = true;
                    motorLigado = true;
                    NDR = 1;
                    freioDeMaoAtivado = false;
                    LigaDesligaOnibus();

                }
                else
                {
                    onibusLigado = false;
                    motorLigado = false;
                    NDR = 0;
                    freioDeMaoAtivado = true;
                }
            }
            else
            {
                onibusLigado = false;
                motorLigado = false;
                freioDeMaoAtivado = true;
            }
        }
        catch { }
        // Called after the state is settled, so the EVP input starts with matching engine, gear
        // and handbrake.
        PassaEstadoAoInput();



        // Searches the whole scene, so a VozesPassageiros anywhere counts.
        scriptVoz = (VozesPassageiros)FindObjectOfType(typeof(VozesPassageiros));
        if (scriptVoz == null)
            temScriptVoz = false;
        else
            temScriptVoz = true;



        // Restores windows, covers and sun visor, and puts lever, key and gear display in line
        // with the state just set.
        AjeitaPecasAnimadasNoInicio();

        if (wcL1)
        {
            wcl1y = wcL1.suspensionDistance;
        }
        if (wcL2)
        {
            wcl2y = wcL2.suspensionDistance;
        }
        if (wcL3)
        {
            wcl3y = wcL3.suspensionDistance;
        }
        if (wcL4)
        {
            wcl4y = wcL4.suspensionDistance;
        }
        if (wcR1)
        {
            wcr1y = wcR1.suspensionDistance;
        }
        if (wcR2)
        {
            wcr2y = wcR2.suspensionDistance;
        }
        if (wcR3)
        {
            wcr3y = wcR3.suspensionDistance;
        }
        if (wcR4)
        {
            wcr4y = wcR4.suspensionDistance;
        }



        try
        {
            // Each Start doubles the range from its current value, so a range of 10 becomes 20.
            if (MEPCONTROL.TahUsandoEfeitos())
            {
                foreach (var luzBase in luzesDoBusao)
                {
                    luzBase.range = luzBase.range * 2;
                }
            }
        }
        catch { }



        if (temArCondicionado)
        {
            // Example: an outside temperature of 25 gives 28 inside, and the cabin starts at that
            // value.
            temperaturaInternaNatural = MEPCONTROL.temperaturaExterna + 3;
            temperaturaInterna = temperaturaInternaNatural;
        }

    }








    public void MostraEscondeVolante(bool ehPraMostrar)
    {
        try
        {
            // Both wheels share one try, so a missing main steering wheel also leaves the F1 one
            // unchanged.
            transformVolante.gameObject.SetActive(ehPraMostrar);
            transformVolanteF1.gameObject.SetActive(ehPraMostrar);
        }
        catch { }
    }


    void AjeitaPecasAnimadasNoInicio()
    {

        // A default of 1 reads as open, but each Clicou call below flips the flag once, so a bus
        // with nothing saved starts with everything closed. Salva stores the inverse, so the flip
        // brings back the saved state: open at save → stored 0 → read false → flipped to true.
        janelasAWBKabertas = (PlayerPrefs.GetInt(gameObject.name + "_AWBKopen", 1) == 1);
        janelasAWFRabertas = (PlayerPrefs.GetInt(gameObject.name + "_AWFRopen", 1) == 1);
        janelasAWDabertas = (PlayerPrefs.GetInt(gameObject.name + "_AWDopen", 1) == 1);
        tampaoAEM1aberto = (PlayerPrefs.GetInt(gameObject.name + "_AEM1open", 1) == 1);
        parasolAtivadoASU = (PlayerPrefs.GetInt(gameObject.name + "_ASUopen", 1) == 1);

        ClicouAbrirJanelasAWBK();
        ClicouAbrirJanelasAWFR();
        ClicouAbrirJanelasAWD();
        ClicouAbrirTampoesAEM1();
        ClicouAbrirParasolASU();
        // These only move the lever, the key and the gear display to match the flags; they change
        // no state.
        AtualizaSetaAnimada();
        AtualizaChaveIgnicao();
        AtualizaCambioManual();
        AtualizaCambioAutomatico();


        try
        {
            if (animarLimpadoresNovoAWIP)
            {
                // Disables every wiper from index 1 up to qtdeLimpadoresAnimados minus 1, then
                // enables index 0. With three wipers, only the first runs.
                for (int i = 1; i < qtdeLimpadoresAnimados; i++)
                {
                    limpadoresAWIP[i].enabled = false;
                }

                limpadoresAWIP[0].enabled = true;
            }
        }
        catch { }


        try
        {
            
            usarPNSPD = (PNSPDtransformPonteiroVelocidade != null);

            if (usarPNSPD)
            {
                PNSPDstartEulerAngles = PNSPDtransformPonteiroVelocidade.localEulerAngles;
                // Renderer.material gives this renderer its own material instance, so emission
                // changes affect only this needle.
                MApntVelocidade = PNSPDtransformPonteiroVelocidade.GetComponent<Renderer>().material;
            }



        }
        catch { }


        try
        {
            usarPNRPM = (PNRPMtransformPonteiroRPM != null);

            if (usarPNRPM)
            {
                PNRPMstartEulerAngles = PNRPMtransformPonteiroRPM.localEulerAngles;
                MApntRPM = PNRPMtransformPonteiroRPM.GetComponent<Renderer>().material;
            }

           

        }
        catch { }


        try
        {
            if (ConfigurarRodasRuntime)
            {
                // GetComponentsInChildren returns the root and every nested child, collected
                // before any reparenting. Each tag has its own try, so a failure on one doesn't
                // stop the others. A transform matching a tag is moved under the matching parent
                // and centred on it.
                foreach (Transform child in gameObject.transform.GetComponentsInChildren<Transform>())
                {
                    try
                    {
                        if (child.name.Contains("WL1") || child.name.Contains("WLL1"))
                        {

                            if (parentRodaE1 != null)
                            {
                                child.SetParent(parentRodaE1);
                                child.localPosition = Vector3.zero;
                            }
                        }
                    }
                    catch { }
                    try
                    {
                        if (child.name.Contains("WL2") || child.name.Contains("WLL2"))
                        {
                            if (parentRodaE2 != null)
                            {
                                child.SetParent(parentRodaE2);
                                child.localPosition = Vector3.zero;
                            }
                        }
                    }
                    catch { }
                    try
                    {
                        if (child.name.Contains("WL3") || child.name.Contains("WLL3"))
                        {
                            if (parentRodaE3 != null)
                            {
                                child.SetParent(parentRodaE3);
                                child.localPosition = Vector3.zero;
                            }
                        }
                    }
                    catch { }


                    try
                    {
                        if (child.name.Contains("WR1") || child.name.Contains("WRR1"))
                        {
                            if (parentRodaD1 != null)
                            {
                                child.SetParent(parentRodaD1);
                                child.localPosition = Vector3.zero;
                            }
                        }
                    }
                    catch { }
                    try
                    {
                        if (child.name.Contains("WR2") || child.name.Contains("WRR2"))
                        {
                            if (parentRodaD2 != null)
                            {
                                child.SetParent(parentRodaD2);
                                child.localPosition = Vector3.zero;
                            }
                        }
                    }
                    catch { }
                    try
                    {
                        if (child.name.Contains("WR3") || child.name.Contains("WRR3"))
                        {
                            if (parentRodaD3 != null)
                            {
                                child.SetParent(parentRodaD3);
                                child.localPosition = Vector3.zero;
                            }
                        }
                    }
                    catch { }

                }
            }
        }
        catch { }


        try
        {
            // The lite wheel set is switched only when the front-left parent has a child named
            // WLL1. In that case the lite models show when MEPCONTROL.usarBusLite is set and the
            // WL/WR models show otherwise. Each wheel has its own try, so a missing child doesn't
            // stop the rest.
            var acheiWLL1 = parentRodaE1.Find("WLL1");
            if (acheiWLL1 != null)
            {
                try { parentRodaE1.Find("WLL1").gameObject.SetActive(MEPCONTROL.usarBusLite); } catch { }
                try { parentRodaE2.Find("WLL2").gameObject.SetActive(MEPCONTROL.usarBusLite); } catch { }
                try { parentRodaE3.Find("WLL3").gameObject.SetActive(MEPCONTROL.usarBusLite); } catch { }
                try { parentRodaD1.Find("WRR1").gameObject.SetActive(MEPCONTROL.usarBusLite); } catch { }
                try { parentRodaD2.Find("WRR2").gameObject.SetActive(MEPCONTROL.usarBusLite); } catch { }
                try { parentRodaD3.Find("WRR3").gameObject.SetActive(MEPCONTROL.usarBusLite); } catch { }



                try { parentRodaE1.Find("WL1").gameObject.SetActive(!MEPCONTROL.usarBusLite); } catch { }
                try { parentRodaE2.Find("WL2").gameObject.SetActive(!MEPCONTROL.usarBusLite); } catch { }
                try { parentRodaE3.Find("WL3").gameObject.SetActive(!MEPCONTROL.usarBusLite); } catch { }
                try { parentRodaD1.Find("WR1").gameObject.SetActive(!MEPCONTROL.usarBusLite); } catch { }
                try { parentRodaD2.Find("WR2").gameObject.SetActive(!MEPCONTROL.usarBusLite); } catch { }
                try { parentRodaD3.Find("WR3").gameObject.SetActive(!MEPCONTROL.usarBusLite); } catch { }

            }

        }
        catch { }
    }
    void SalvaPecasAnimadasAoSair()
    {
        // Stores 0 for open and 1 for closed, the inverse of the state, because
        // AjeitaPecasAnimadasNoInicio reads the value as a flag and then flips it once.
        if (janelasAWBKabertas == true)
        {
            PlayerPrefs.SetInt(gameObject.name + "_AWBKopen", 0);
        }
        else
        {
            PlayerPrefs.SetInt(gameObject.name + "_AWBKopen", 1);
        }

        if (janelasAWFRabertas == true)
        {
            PlayerPrefs.SetInt(gameObject.name + "_AWFRopen", 0);
        }
        else
        {
            PlayerPrefs.SetInt(gameObject.name + "_AWFRopen", 1);
        }

        if (janelasAWDabertas == true)
        {
            PlayerPrefs.SetInt(gameObject.name + "_AWDopen", 0);
        }
        else
        {
            PlayerPrefs.SetInt(gameObject.name + "_AWDopen", 1);
        }

        if (tampaoAEM1aberto == true)
        {
            PlayerPrefs.SetInt(gameObject.name + "_AEM1open", 0);
        }
        else
        {
            PlayerPrefs.SetInt(gameObject.name + "_AEM1open", 1);
        }

        if (parasolAtivadoASU == true)
        {
            PlayerPrefs.SetInt(gameObject.name + "_ASUopen", 0);
        }
        else
        {
            PlayerPrefs.SetInt(gameObject.name + "_ASUopen", 1);
        }

    }

    /// <summary>Aceso: tex vira emissão tingida por cor; apagado: sem emissão. Sem material, nada.</summary>
    void ProcessaMaterialIluminado(Material mat, bool aceso, Color cor, Texture tex)
    {
        // Unassigned lamps have a null material, so callers can pass any lamp without checking it
        // first.
        if (mat == null) return;
        if (aceso)
        {
            // The shader uses the emission map and color only while this keyword is on. When
            // turning off, the color is also set to black.
            mat.EnableKeyword("_EMISSION");
            mat.SetTexture("_EmissionMap", tex);
            mat.SetColor("_EmissionColor", cor);
        }
        else
        {
            mat.DisableKeyword("_EMISSION");
            mat.SetColor("_EmissionColor", Color.black);
        }
    }

    /// <summary>Toca o som da fonte indicada, se ela existir.</summary>
    void TocaSom(AudioSource som)
    {
        if (som != null) som.Play();
    }

    /// <summary>Uma fonte de som no ônibus para cada clipe som...</summary>
    void CriaOsAudioSources()
    {
        ASsomLigandoEletrica = CriaFonte(somLigandoEletrica);
        ASsomDesligandoEletrica = CriaFonte(somDesligandoEletrica);
        ASsomLigandoMotor = CriaFonte(somLigandoMotor);
        ASsomDesligandoMotor = CriaFonte(somDesligandoMotor);
        ASsomValidador = CriaFonte(somValidador);
        ASsomCatraca = CriaFonte(somCatraca);
        ASsomCampainha = CriaFonte(somCampainha);
        ASsomFreioPisada = CriaFonte(somFreioPisada);
    }

    AudioSource CriaFonte(AudioClip clip)
    {
        // Added to the bus itself, so every sound plays from its position.
        AudioSource fonte = gameObject.AddComponent<AudioSource>();
        fonte.clip = clip;
        fonte.playOnAwake = false;
        // Fully 3D, so volume and panning follow the listener's distance to the bus.
        fonte.spatialBlend = 1;
        return fonte;
    }

    /// <summary>Guarda a posição atual do ônibus como a última, de onde a distância é medida.</summary>
    public void AcertaUltimaPosicao()
    {
        ultimaPosicao = transform.position;
    }

    /// <summary>Liga ou desliga isKinematic em todos os corpos rígidos do ônibus.</summary>
    public void SetRigidBodiesAsKinematic(bool ehKinematic)
    {
        // Covers every rigid body in the hierarchy, including the root.
        foreach (Rigidbody rb in GetComponentsInChildren<Rigidbody>())
        {
            rb.isKinematic = ehKinematic;
        }
    }

    /// <summary>Põe a câmera do motorista (posicaoCamF1) na posição do banco salva para este ônibus; sem nada salvo, fica onde está.</summary>
    void LoadBancoPosicoes()
    {
        try
        {
            Vector3 p = posicaoCamF1.localPosition;
            // Keys are per GameObject name. Each axis falls back to its current value, so a bus
            // never saved keeps its modeled seat. A missing posicaoCamF1 is caught.
            posicaoCamF1.localPosition = new Vector3(PlayerPrefs.GetFloat(gameObject.name + "_bancoX", p.x),
                PlayerPrefs.GetFloat(gameObject.name + "_bancoY", p.y), PlayerPrefs.GetFloat(gameObject.name + "_bancoZ", p.z));
        }
        catch { }
    }

    /// <summary>
    /// Velocidade e distância a cada passo da física. A distância só conta se o ônibus andava no
    /// passo anterior: a origem flutuante só move o mundo com ele parado, e aí nada se soma.
    /// </summary>
    void FixedUpdate()
    {
        // Meters per second times 3.6 gives km/h; for example, 10 m/s gives 36 km/h.
        try { speedkmh = corpoRigido.velocity.magnitude * 3.6f; } catch { }
        if (!tahParado)
        {
            float d = Vector3.Distance(transform.position, ultimaPosicao);
            distPercorrida += d;
            distPercorridaTotal += d;
        }
        // Reset on every step, moving or not, so each step measures only its own travel.
        AcertaUltimaPosicao();
        // Set after the distance is added, so it gates the next step.
        tahParado = speedkmh < 0.5f;
    }

    void Update()
    {
        // M liga e desliga; DesligaTodasAsLuzes só zera as flags, as lâmpadas internas seguem aqui
        if (Input.GetKeyDown(KeyCode.M))
        {
            // The engine is switched on and off together with the electrical power.
            onibusLigado = !onibusLigado;
            motorLigado = onibusLigado;
            LigaDesligaOnibus();
            // Reapplies all three interior lamps to the new power state.
            for (int i = 1; i <= 3; i++) LigaDesligaLuzInterna(i);
            AtualizaLuzFreioDeMao();
            PassaEstadoAoInput();
        }
        if (Input.GetKeyDown(KeyCode.N)) TrocaMarcha(0);
        if (Input.GetKeyDown(KeyCode.R)) TrocaMarcha(2);
        if (Input.GetKeyDown(KeyCode.Period))
        {
            freioDeMaoAtivado = !freioDeMaoAtivado;
            AtualizaLuzFreioDeMao();
            PassaEstadoAoInput();
        }
        // Plays the brake-press sound once per key press, only while the bus is moving.
        if (Input.GetKeyDown(KeyCode.DownArrow) && !tahParado) TocaFreioPisada();
        // Turns 120 / tempoResetCatracaATU1 degrees per second. With 0.5 s that is 240 degrees per
        // second, which is 120 degrees over the reset time.
        if (podeAnimarCatracaATU1 && pecaCatracaATU1) pecaCatracaATU1.Rotate(120f * Time.deltaTime / tempoResetCatracaATU1, 0, 0);
        // Runs every frame and returns early when no indicator is on.
        PiscaSetas();
    }

    /// <summary>N e R: engata a marcha pedida, ou volta ao drive se ela já estava engatada.</summary>
    void TrocaMarcha(int marcha)
    {
        // From drive, N gives neutral and a second N gives drive. From neutral, R gives reverse
        // and a second R gives drive. This return is the only way back to drive here.
        NDR = (NDR == marcha) ? 1 : marcha;
        // Both displays are refreshed; each one returns at once for the gearbox type it doesn't
        // show.
        AtualizaCambioManual();
        AtualizaCambioAutomatico();
        PassaEstadoAoInput();
    }

    /// <summary>O input do EVP só puxa o ônibus como ele deixa: motor ligado, marcha engatada, freio de mão solto.</summary>
    void PassaEstadoAoInput()
    {
        // VP buses have no scriptInput, so for them this does nothing.
        if (scriptInput == null) return;
        scriptInput.motorLigado = motorLigado;
        scriptInput.marcha = NDR;
        scriptInput.freioDeMao = freioDeMaoAtivado;
    }

    void AtualizaLuzFreioDeMao()
    {
        // Lit only while the handbrake is set and the bus is powered, so turning power off with M
        // darkens it.
        ProcessaMaterialIluminado(MAtexPaiFreioMaoLuz, freioDeMaoAtivado && onibusLigado, corBranco, imgPainelAceso);
        ProcessaMaterialIluminado(MAtexPaiFreioMaoLuzF1, freioDeMaoAtivado && onibusLigado, corBranco, imgPainelAceso);
    }

    /// <summary>Com uma seta ou o pisca-alerta ligado, lâmpadas, luzes e painel do lado piscam a cada intervaloDasSetas.</summary>
    void PiscaSetas()
    {
        bool esq = setaEsquerdaAtivada || piscaAlertaAtivado;
        bool dir = setaDireitaAtivada || piscaAlertaAtivado;
        // Used once per deactivation. It turns every indicator off only when neither side nor the
        // hazard is still on.
        if (acabouDeDesativarAsSetas)
        {
            acabouDeDesativarAsSetas = false;
            if (!esq && !dir) DesligaTodasAsSetas();
        }
        if (!esq && !dir) return;
        // The phase comes from the counter before this frame's time is added. With an interval of
        // 1: lit from 0 to 0.99 s, dark from 1 to 1.99 s, lit again at 2 s.
        bool acesa = (int)(contadorResetSetas / intervaloDasSetas) % 2 == 0;
        contadorResetSetas += Time.deltaTime;
        // A side that isn't blinking gets false every frame, so it stays dark while the other side
        // blinks.
        AcendeSeta(esq && acesa, MAtexObjSetasE, MAtexObjSetasET1, MAtexObjSetasEF1, MAtexPaiSetasE, MAtexPaiSetasEF1, objluzSetaEsquerda, objluzSetaEsquerdaF1);
        AcendeSeta(dir && acesa, MAtexObjSetasD, MAtexObjSetasDT1, MAtexObjSetasDF1, MAtexPaiSetasD, MAtexPaiSetasDF1, objluzSetaDireita, objluzSetaDireitaF1);
        // The shared panel indicator blinks with either side.
        ProcessaMaterialIluminado(MAtexPaiSetas, acesa, corBranco, imgPainelAceso);
        ProcessaMaterialIluminado(MAtexPaiSetasF1, acesa, corBranco, imgPainelAceso);
    }

    void AcendeSeta(bool acesa, Material m1, Material m2, Material m3, Material pai1, Material pai2, GameObject luz1, GameObject luz2)
    {
        // Exterior lamps use the exterior lit texture; panel lamps use the panel texture.
        ProcessaMaterialIluminado(m1, acesa, corBranco, texLanternasExtAcesas);
        ProcessaMaterialIluminado(m2, acesa, corBranco, texLanternasExtAcesas);
        ProcessaMaterialIluminado(m3, acesa, corBranco, texLanternasExtAcesas);
        ProcessaMaterialIluminado(pai1, acesa, corBranco, imgPainelAceso);
        ProcessaMaterialIluminado(pai2, acesa, corBranco, imgPainelAceso);
        if (luz1) luz1.SetActive(acesa);
        if (luz2) luz2.SetActive(acesa);
    }

    /// <summary>Liga ou desliga a seta esquerda; a direita se apaga.</summary>
    public void ClicouSetaEsquerda()
    {
        // Indicators need power; the hazard toggle below doesn't.
        if (!onibusLigado) return;
        setaEsquerdaAtivada = !setaEsquerdaAtivada;
        LigaDesligaSetaEsquerda();
        // Runs after the flags settle, so the lever shows the final state.
        AtualizaSetaAnimada();
    }

    /// <summary>Liga ou desliga a seta direita; a esquerda se apaga.</summary>
    public void ClicouSetaDireita()
    {
        if (!onibusLigado) return;
        setaDireitaAtivada = !setaDireitaAtivada;
        LigaDesligaSetaDireita();
        AtualizaSetaAnimada();
    }

    /// <summary>Liga ou desliga o pisca-alerta; desligá-lo apaga todas as setas.</summary>
    public void ClicouPiscaAlerta()
    {
        // Turning the hazard on only sets the flag; PiscaSetas then blinks both sides.
        piscaAlertaAtivado = !piscaAlertaAtivado;
        if (!piscaAlertaAtivado) DesligaTodasAsSetas();
    }

    /// <summary>Acende ou apaga a luz interna 1, 2 ou 3.</summary>
    public void ClicouLuzInterna(int numeroDaLuz)
    {
        // A number outside 1 to 3 toggles no flag but is still passed on to LigaDesligaLuzInterna.
        if (!onibusLigado) return;
        if (numeroDaLuz == 1) luzInterna1Ativada = !luzInterna1Ativada;
        if (numeroDaLuz == 2) luzInterna2Ativada = !luzInterna2Ativada;
        if (numeroDaLuz == 3) luzInterna3Ativada = !luzInterna3Ativada;
        LigaDesligaLuzInterna(numeroDaLuz);
    }

    /// <summary>Gira a peça no eixo X local; sem peça, nada.</summary>
    static void Gira(Transform peca, float angulo)
    {
        // Sets absolute angles and zeroes local Y and Z, so every part must rest with only an X
        // rotation.
        if (peca) peca.localEulerAngles = new Vector3(angulo, 0, 0);
    }

    static void Mostra(Renderer r, bool mostrar)
    {
        // Shows or hides only the renderer; the GameObject stays active.
        if (r) r.enabled = mostrar;
    }

    /// <summary>Alavanca das setas: para cima com a esquerda, para baixo com a direita, no meio sem elas.</summary>
    void AtualizaSetaAnimada()
    {
        // Left wins if both flags are set.
        setaFoiProLado = setaEsquerdaAtivada ? 1 : (setaDireitaAtivada ? -1 : 0);
        Gira(alavancaSeta, setaFoiProLado * anguloPecas);
    }

    /// <summary>A chave gira um passo com a elétrica e outro com o motor.</summary>
    void AtualizaChaveIgnicao()
    {
        // With anguloPecas at 45: 0 when off, 45 when powered, 90 when powered with the engine
        // running.
        Gira(chaveIgnicao, ((onibusLigado ? 1 : 0) + (motorLigado ? 1 : 0)) * anguloPecas);
    }

    /// <summary>Alavanca do câmbio manual: à frente no drive, atrás na ré, no meio em neutro.</summary>
    void AtualizaCambioManual()
    {
        // With the default angle: drive at +45, reverse at -45, neutral at 0. Automatic buses
        // leave the lever alone.
        if (ehCambioManual) Gira(alavancaCambio, (NDR == 1 ? 1 : (NDR == 2 ? -1 : 0)) * anguloPecas);
    }

    /// <summary>Nos botões do câmbio automático só a marcha engatada mostra o ON.</summary>
    void AtualizaCambioAutomatico()
    {
        // Each ON/OFF pair is complementary. An NDR outside 0 to 2 shows all three buttons as OFF.
        if (ehCambioManual) return;
        Mostra(cambioAAUDXON, NDR == 1);
        Mostra(cambioAAUDXOFF, NDR != 1);
        Mostra(cambioAAUNXON, NDR == 0);
        Mostra(cambioAAUNXOFF, NDR != 0);
        Mostra(cambioAAURXON, NDR == 2);
        Mostra(cambioAAURXOFF, NDR != 2);
    }

    /// <summary>Abre ou fecha as janelas traseiras (AWBK).</summary>
    public void ClicouAbrirJanelasAWBK() { janelasAWBKabertas = !janelasAWBKabertas; Gira(pecaAWBK, janelasAWBKabertas ? anguloPecas : 0); }

    /// <summary>Abre ou fecha as janelas dianteiras (AWFR).</summary>
    public void ClicouAbrirJanelasAWFR() { janelasAWFRabertas = !janelasAWFRabertas; Gira(pecaAWFR, janelasAWFRabertas ? anguloPecas : 0); }

    /// <summary>Abre ou fecha a janela do motorista (AWD).</summary>
    public void ClicouAbrirJanelasAWD() { janelasAWDabertas = !janelasAWDabertas; Gira(pecaAWD, janelasAWDabertas ? anguloPecas : 0); }

    /// <summary>Abre ou fecha os tampões do teto (AEM1).</summary>
    public void ClicouAbrirTampoesAEM1() { tampaoAEM1aberto = !tampaoAEM1aberto; Gira(pecaAEM1, tampaoAEM1aberto ? anguloPecas : 0); }

    /// <summary>Baixa ou levanta o parasol do motorista (ASU).</summary>
    public void ClicouAbrirParasolASU() { parasolAtivadoASU = !parasolAtivadoASU; Gira(pecaASU, parasolAtivadoASU ? anguloPecas : 0); }

    /// <summary>Sem ar-condicionado, a cabine volta já à temperatura natural.</summary>
    void DesligaArCondicionadoAgora()
    {
        // Buses without air conditioning keep their temperature untouched.
        if (temArCondicionado) temperaturaInterna = temperaturaInternaNatural;
    }

    /// <summary>Para a animação da catraca ATU1 e a volta à posição inicial (chamado por Invoke).</summary>
    void ParaCatracaATU1()
    {
        // Ends the spin in Update and snaps the turnstile back to 0.
        podeAnimarCatracaATU1 = false;
        jaResetouCatracaATU1 = true;
        Gira(pecaCatracaATU1, 0);
    }

    /// <summary>Com uma porta de saída aberta, o cobrador (se houver) avisa, a repetição para e a campainha pode tocar de novo.</summary>
    void CobradorAvisaQueDesceuTodoMundo()
    {
        // With no exit door open, returns and leaves any repeating invoke in place, so the check
        // runs again.
        if (!scritptPortas.TemPortaDeSaidaAberta()) return;
        // A bus without a conductor still clears the flags and cancels the repeat.
        try { scriptCobrador.AvisaQueDesceuTodoMundo(); } catch { }
        cobradorJaAvisouQueDesceuTodoMundo = true;
        jaTocouCampainha = false;
        // CancelInvoke by name stops every pending call of this method on this component.
        CancelInvoke("CobradorAvisaQueDesceuTodoMundo");
    }

    /// <summary>Distância, catracados e peças animadas ficam salvos ao destruir o ônibus ou sair do jogo.</summary>
    void Salva()
    {
        // Distance and the per-bus count are keyed by strNomeDoBusAtual; the general count uses
        // one key shared by all buses.
        PlayerPrefs.SetFloat("DPT_" + strNomeDoBusAtual, distPercorridaTotal);
        PlayerPrefs.SetInt("Catracados_" + strNomeDoBusAtual, qtdeCatracadosEsteBusTotal);
        PlayerPrefs.SetInt("CatracadosGeral", qtdeCatracadosGeral);
        SalvaPecasAnimadasAoSair();
        // Writes PlayerPrefs to storage at once.
        PlayerPrefs.Save();
    }

    void OnDestroy()
    {
        Salva();
    }

    void OnApplicationQuit()
    {
        // Quitting also destroys the object, so the same values may be written twice, which is
        // harmless.
        Salva();
    }
}
