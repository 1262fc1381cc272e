/*
 * Builds the player's bus while the scene is being assembled. It makes one root object carrying
 * the physics body and the vehicle, door, sign, voice and control scripts. It then makes named
 * parts with EngineHost.Filho and hands them to the fields of the CYVEVIAControlesBus script.
 * Lampada gives a part a renderer with its own material, and Luz gives it a Light that starts
 * inactive and is gathered into the bus's light array. Controls and the FPS text go onto the
 * existing CanvasPC, the main camera moves into the bus, and the fare collector becomes a prefab
 * registered with the host.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's bus: body, EVP physics, doors, sign, lamps and light objects, gauges, levers,
/// animated parts, sounds and the fare collector's prefab; the FPS text.
/// </summary>
public static partial class Cenas
{
    static partial void MontaOnibus()
    {
        var onibus = new GameObject("Onibus") { tag = "Player" };
        onibus.transform.position = new Vector3(0, 0, 10);
        var corpo = onibus.AddComponent<Rigidbody>();
        corpo.mass = 12000;
        onibus.AddComponent<BoxCollider>().size = new Vector3(2.5f, 3, 12);
        onibus.AddComponent<EVP.VehicleController>();
        onibus.AddComponent<EVP.VehicleStandardInputCyvevia>();
        var portas = onibus.AddComponent<CYVEVIACtrlPortasPeds>();
        var letreiro = onibus.AddComponent<TrocaItinerario>();
        onibus.AddComponent<VozesPassageiros>();
        var bus = onibus.AddComponent<CYVEVIAControlesBus>();
        bus.scriptCarroTipo = tipoControleCarro.EASYPORTS;
        bus.corpoRigido = corpo;

        GameObject Peca(string nome) => EngineHost.Filho(onibus, nome);
        GameObject Lampada(string nome)
        {
            var g = Peca(nome);
            // Each part gets a new Material rather than a shared one, so changing one part's
            // material leaves the others as they are; the material takes the part's name.
            g.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = nome };
            return g;
        }
        var luzes = new List<Light>();
        GameObject Luz(string nome)
        {
            var g = Peca(nome);
            // Lights are gathered in the order made, and each object is switched off at once. The
            // list becomes luzesDoBusao only once, further down, so a Luz call placed after that
            // assignment would leave its light out of the array.
            luzes.Add(g.AddComponent<Light>());
            g.SetActive(false);
            return g;
        }
        // This is a mono clip at 44100 samples a second, so its sample count is 44100 × seconds: 2
        // seconds gives 88200 and 0.5 gives 22050, and the cast drops any fraction.
        AudioClip Som(string nome, float segundos) => AudioClip.Create(nome, (int)(44100 * segundos), 1, 44100, false);
        Texture Tex(string nome) => new Texture2D(64, 64) { name = nome };

        var colisao = Peca("Colisao");
        var gatilho = colisao.AddComponent<BoxCollider>();
        gatilho.isTrigger = true;
        // The trigger is 0.5 wider and 1 longer than the 2.5 × 3 × 12 body box, so when both share
        // a centre it reaches 0.25 past each side and 0.5 past each end.
        gatilho.size = new Vector3(3, 3, 13);
        colisao.AddComponent<PlayerCollision>();

        var fumaca = Peca("Fumaca");
        // z = -6 is the rear face of the 12-long body box, with x 0.8 to one side and y 0.3 up.
        fumaca.transform.localPosition = new Vector3(0.8f, 0.3f, -6);
        bus.fumacaEscapamento = fumaca.AddComponent<ParticleSystem>();
        // World space leaves emitted smoke where it was made instead of carrying it along with the
        // moving bus.
        bus.fumacaEscapamento.simulationSpace = ParticleSystemSimulationSpace.World;

        // Front door for boarding, middle and rear doors for getting off
        portas.portas = new[] { Peca("PortaFrente").transform, Peca("PortaMeio").transform, Peca("PortaTras").transform };
        var placa = Peca("Letreiro").AddComponent<Leguar.DotMatrix.DotMatrix>();
        letreiro.letreiros = new[] { placa };
        letreiro.itinerario = "8012 TERMINAL CENTRO";

        // CanvasPC must already exist, active, with a CyveviaMobileControls on it. If Find gives
        // null, the next line throws and the rest of the bus is never built.
        var canvas = GameObject.Find("CanvasPC");
        var controles = canvas.GetComponent<CyveviaMobileControls>();
        controles.btLigarMotor = EngineHost.Filho(canvas, "BtLigarMotor");
        controles.btDesligarMotor = EngineHost.Filho(canvas, "BtDesligarMotor");
        bus.scriptMobileControls = controles;
        var fps = EngineHost.Filho(canvas, "FPS");
        // Programa's mostra command prints every enabled Text, so this FPS text shows there as
        // well.
        fps.AddComponent<Text>();
        fps.AddComponent<FPSDisplay>();

        bus.imgPainelAceso = Tex("painelAceso");
        bus.imgInteriorAceso = Tex("interiorAceso");
        bus.imgPonteirosAcesos = Tex("ponteirosAcesos");
        bus.texLanternasExtAcesas = Tex("lanternasAcesas");
        bus.texLampadasAcesa = Tex("lampadasAcesas");
        bus.texBotoesCambio = Tex("botoesCambio");

        bus.texObjetosAcesosBusaoLigado = Lampada("Interior");
        bus.texPainelAceso = Lampada("Painel");
        bus.pntVelocidade = Lampada("PonteiroVelocidade");
        bus.texObjSetasE = Lampada("SetaEsquerda");
        bus.texObjSetasD = Lampada("SetaDireita");
        bus.texPaiSetas = Lampada("PainelSetas");
        bus.texPaiFreioMaoLuz = Lampada("PainelFreioDeMao");
        bus.texObjLuzInterna1 = Lampada("Lampada1");
        bus.texObjLuzInterna2 = Lampada("Lampada2");
        bus.texObjLuzInterna3 = Lampada("Lampada3");
        bus.objLuzEletricaLigada = Luz("LuzEletrica");
        bus.objluzSetaEsquerda = Luz("LuzSetaEsquerda");
        bus.objluzSetaDireita = Luz("LuzSetaDireita");
        bus.objLuzInternaUnicaMobile = Luz("LuzInternaUnica");
        bus.objluzInterna1 = Luz("LuzInterna1");
        bus.objluzInterna2 = Luz("LuzInterna2");
        bus.objluzInterna3 = Luz("LuzInterna3");
        bus.luzesDoBusao = luzes.ToArray();
        bus.cambioAAUDXON = Lampada("CambioDON").GetComponent<Renderer>();
        bus.cambioAAUDXOFF = Lampada("CambioDOFF").GetComponent<Renderer>();
        bus.cambioAAUNXON = Lampada("CambioNON").GetComponent<Renderer>();
        bus.cambioAAUNXOFF = Lampada("CambioNOFF").GetComponent<Renderer>();
        bus.cambioAAURXON = Lampada("CambioRON").GetComponent<Renderer>();
        bus.cambioAAURXOFF = Lampada("CambioROFF").GetComponent<Renderer>();

        bus.alavancaSeta = Peca("AlavancaSeta").transform;
        bus.chaveIgnicao = Peca("ChaveIgnicao").transform;
        bus.pecaAWBK = Peca("JanelasTraseiras").transform;
        bus.pecaAWFR = Peca("JanelasDianteiras").transform;
        bus.pecaAWD = Peca("JanelaMotorista").transform;
        bus.pecaAEM1 = Peca("Tampoes").transform;
        bus.pecaASU = Peca("Parasol").transform;
        bus.pecaCatracaATU1 = Peca("Catraca").transform;
        bus.animarCatracaATU1 = true;
        bus.posicaoCamF1 = Peca("PosicaoCamF1").transform;
        // Relative to the bus, this is 0.8 left, 2.2 up and 5 forward, 1 short of the front face.
        // The main camera is then parented here with worldPositionStays false, so its own local
        // position and rotation become offsets from this point, and Camera.main must already
        // exist.
        bus.posicaoCamF1.localPosition = new Vector3(-0.8f, 2.2f, 5);
        // The main camera rides in the bus at the driver's place
        Camera.main.transform.SetParent(bus.posicaoCamF1, false);

        bus.somLigandoEletrica = Som("ligandoEletrica", 1);
        bus.somDesligandoEletrica = Som("desligandoEletrica", 1);
        bus.somLigandoMotor = Som("ligandoMotor", 2);
        bus.somDesligandoMotor = Som("desligandoMotor", 2);
        bus.somValidador = Som("validador", 0.5f);
        bus.somCatraca = Som("catraca", 1);
        bus.somCampainha = Som("campainha", 1);
        bus.somFreioPisada = Som("freioPisada", 1);

        // The fare collector rides at posCobrador when the player has him on (pref usarCobrador)
        bus.temCobrador = true;
        bus.posCobrador = Peca("PosCobrador").transform;
        var cobrador = EngineHost.NovoPrefab("cobrador");
        var fala = cobrador.AddComponent<AudioSource>();
        fala.clip = Som("desceuTodoMundo", 2);
        fala.playOnAwake = false;
        cobrador.AddComponent<cobradorFala>().somDesceuTodoMundo = fala;
        EngineHost.RegistraRecurso("cobrador", cobrador);
    }
}
