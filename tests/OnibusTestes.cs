/*
 * Drives the player's bus in a map scene through keys, clicks and frames, and checks what its
 * controls reach. This covers the electrics, turn signals, interior lights, turnstile counters,
 * the bell and doors, and animated parts kept across a reload. It also covers the pedals, gears
 * and steering, the FPS text, the floating origin and the manual gearbox of the VPPRO car. Small
 * helpers find bus parts by name. A part counts as lit when its material has emission on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The player's bus and what it drives, FPSDisplay and the floating origin.</summary>
public class OnibusTestes : Base
{
    /// <summary>
    /// Looked up afresh on each use, so it still works after a scene reload.
    /// </summary>
    static CYVEVIAControlesBus Bus => Acha<CYVEVIAControlesBus>("Onibus");
    static GameObject Peca(string nome) => GameObject.Find("Onibus").transform.Find(nome).gameObject;
    static bool Aceso(string nome) => Peca(nome).GetComponent<Renderer>().material.IsKeywordEnabled("_EMISSION");
    static string Letreiro => Acha<Leguar.DotMatrix.DotMatrix>("Letreiro").TextoMostrado;
    static float Angulo(string nome)
    {
        float x = Peca(nome).transform.localEulerAngles.x;
        // localEulerAngles.x lies in 0 to 360. Angles past 180 become negative, so 315 reads as
        // -45 and the tests can compare signed angles.
        return x > 180 ? x - 360 : x;
    }

    [Fact]
    public void MLigaEDesligaOOnibus()
    {
        Abre(0);
        var bus = Bus;
        Assert.True(Aceso("Interior"));
        Assert.Equal("8012 TERMINAL CENTRO", Letreiro);
        bus.ClicouLuzInterna(2);
        bus.ClicouSetaEsquerda();
        EngineHost.Tecla(KeyCode.M);
        // M turns the electrics off, and the engine is off too.
        Assert.False(bus.onibusLigado || bus.motorLigado);
        Assert.True(bus.ASsomDesligandoEletrica.isPlaying);
        // With no power the destination sign is blank. Every lamp and light goes dark, including
        // the left signal turned on just before.
        Assert.Equal("", Letreiro);
        Assert.False(Aceso("Interior") || Aceso("Painel") || Aceso("Lampada2") || Aceso("SetaEsquerda"));
        Assert.False(Peca("LuzInterna2").activeSelf || Peca("LuzEletrica").activeSelf || Peca("LuzSetaEsquerda").activeSelf);
        Assert.Equal(0, Angulo("ChaveIgnicao"));
        EngineHost.Tecla(KeyCode.M);
        Assert.True(bus.ASsomLigandoEletrica.isPlaying && Aceso("Interior") && Peca("LuzEletrica").activeSelf);
        // Turning the electrics back on lights the interior and turns the ignition key to 90
        // degrees.
        Assert.Equal(90, Angulo("ChaveIgnicao"), 1);
    }

    [Fact]
    public void SetasPiscamEUmLadoApagaOOutro()
    {
        Abre(0);
        var bus = Bus;
        bus.ClicouSetaEsquerda();
        EngineHost.Frame();
        Assert.True(Aceso("SetaEsquerda") && Aceso("PainelSetas") && Peca("LuzSetaEsquerda").activeSelf);
        EngineHost.Roda(0.6f);
        // After 0.6 s the signal is in its dark phase, and 0.5 s later it is lit again.
        Assert.False(Aceso("SetaEsquerda") || Peca("LuzSetaEsquerda").activeSelf);
        EngineHost.Roda(0.5f);
        Assert.True(Aceso("SetaEsquerda"));

        bus.ClicouSetaDireita();
        EngineHost.Frame();
        Assert.False(bus.setaEsquerdaAtivada || Aceso("SetaEsquerda"));
        // The right signal cancels the left, and the lever turns to -45 degrees.
        Assert.Equal(-45, Angulo("AlavancaSeta"), 1);
        bus.ClicouSetaDireita();
        EngineHost.Frame();
        // A second click on the same side turns the signal off.
        Assert.False(Aceso("SetaDireita") || Aceso("PainelSetas"));

        bus.ClicouPiscaAlerta();
        EngineHost.Frame();
        Assert.True(Aceso("SetaEsquerda") && Aceso("SetaDireita"));
        EngineHost.Roda(0.6f);
        // The hazard lights blink both sides together, and a second click stops them dark.
        Assert.False(Aceso("SetaEsquerda") || Aceso("SetaDireita"));
        bus.ClicouPiscaAlerta();
        EngineHost.Roda(0.6f);
        Assert.False(Aceso("SetaEsquerda") || Aceso("SetaDireita"));
    }

    [Fact]
    public void LuzInternaAcendeEApaga()
    {
        Abre(0);
        // In the light mode (static sky) lamp 1 drives the single interior light.
        GameObject.Find("Onibus").SendMessage("ClicouLuzInterna", 1);
        // Lamp 1 lights together with the single interior light, while lamp 2 stays off; a second
        // call turns both off.
        Assert.True(Aceso("Lampada1") && Peca("LuzInternaUnica").activeSelf);
        Assert.False(Aceso("Lampada2"));
        GameObject.Find("Onibus").SendMessage("ClicouLuzInterna", 1);
        Assert.False(Aceso("Lampada1") || Peca("LuzInternaUnica").activeSelf);
    }

    [Fact]
    public void CatracaContaUmaVezPorSomESalva()
    {
        Abre(0);
        Bus.TocaCatraca();
        Bus.TocaCatraca();
        EngineHost.Frame();
        // Two rings in the same frame count once.
        Assert.Equal(1, Bus.qtdeCatracadosSessao);
        Assert.NotEqual(0, Angulo("Catraca"));
        EngineHost.Roda(1.1f);
        // The turnstile arm swings back to 0 within 1.1 s.
        Assert.Equal(0, Angulo("Catraca"), 2);
        Bus.TocaCatraca();
        // A third ring is made, then Encerra saves the counters.
        EngineHost.Encerra();

        EngineHost.Reinicia(pasta);
        Cenas.Registra();
        Abre(0);
        // After the restart the session count starts at 0, while the totals for this bus and
        // overall hold the 2 saved turns.
        Assert.Equal((0, 2, 2), (Bus.qtdeCatracadosSessao, Bus.qtdeCatracadosEsteBusTotal, Bus.qtdeCatracadosGeral));
    }

    [Fact]
    public void CampainhaEsperaPortaDeSaidaEOCobradorAvisa()
    {
        PlayerPrefs.SetInt("usarCobrador", 1);
        Abre(0);
        var bus = Bus;
        EngineHost.Tecla(KeyCode.F5);   // front door: boarding only
        bus.TocaCampainha();
        Assert.True(bus.ASsomCampainha.isPlaying);
        EngineHost.Roda(11);
        // With only the front door opened, the ring is still pending after 11 s.
        Assert.True(bus.jaTocouCampainha);

        EngineHost.Tecla(KeyCode.KeypadMultiply);   // middle door
        EngineHost.Roda(3);
        // Opening the middle door lets people off. Three seconds later the conductor's sound plays
        // and the ring is cleared.
        Assert.True(bus.scriptCobrador.somDesceuTodoMundo.isPlaying);
        Assert.False(bus.jaTocouCampainha);
        bus.TocaCampainha();
        // A ring while that door is still open makes no sound.
        Assert.False(bus.ASsomCampainha.isPlaying);
        EngineHost.Roda(6);
        // The conductor logs only once over those 6 s.
        Assert.Single(EngineHost.Logs, l => l.Contains("Cobrador"));

        // That ring stays pending until an exit door opens at the next stop
        EngineHost.Tecla(KeyCode.KeypadMultiply);
        EngineHost.Tecla(KeyCode.F7);
        EngineHost.Tecla(KeyCode.F7);
        bus.TocaCampainha();
        Assert.True(bus.ASsomCampainha.isPlaying);
    }

    [Fact]
    public void PecasAnimadasVoltamComoOJogadorDeixou()
    {
        Abre(0);
        Assert.Equal(0, Angulo("JanelasTraseiras"));
        Bus.ClicouAbrirJanelasAWBK();
        Bus.ClicouAbrirParasolASU();
        Assert.Equal(45, Angulo("Parasol"), 1);
        SceneManager.LoadScene(0);
        EngineHost.Frame();
        EngineHost.Frame();
        // The rear windows and the parasol opened before the reload come back at 45 degrees, and
        // parts never moved stay at 0.
        Assert.Equal(45, Angulo("JanelasTraseiras"), 1);
        Assert.Equal(45, Angulo("Parasol"), 1);
        Assert.Equal(0, Angulo("Tampoes"));
    }

    /// <summary>
    /// Holds a key down for the given seconds of frames, then releases it.
    /// </summary>
    static void Segura(KeyCode tecla, float segundos)
    {
        EngineHost.Pressiona(tecla);
        EngineHost.Roda(segundos);
        EngineHost.Solta(tecla);
    }

    [Fact]
    public void ParadoAlemDe100mOMundoVoltaComACameraSemContarAMovida()
    {
        // The saved total distance starts at 100 m.
        PlayerPrefs.SetFloat("DPT_pbc", 100);
        Abre(0);
        var bus = Bus;
        Segura(KeyCode.UpArrow, 8);
        // Eight seconds of throttle reach about 72 km/h.
        Assert.InRange(bus.speedkmh, 71f, 73f);
        EngineHost.Tecla(KeyCode.DownArrow);
        Assert.True(bus.ASsomFreioPisada.isPlaying);
        var carros = Object.FindObjectsOfType<NovoAI_SegueWaypoint>();
        Segura(KeyCode.DownArrow, 6);
        Assert.True(bus.tahParado);
        // The camera rides in the bus, so the stop 118 m away brings the driver's place back to the origin
        Assert.InRange(bus.posicaoCamF1.position.magnitude, 0f, 1f);
        Assert.InRange(bus.distPercorrida, 115f, 122f);
        // The total adds this trip to the saved 100 m; the shift of the world is not counted as
        // distance.
        Assert.Equal(100 + bus.distPercorrida, bus.distPercorridaTotal, 1);
        EngineHost.Roda(5);
        var novos = Object.FindObjectsOfType<NovoAI_SegueWaypoint>().Except(carros).ToList();
        Assert.NotEmpty(novos);
        // Traffic cars that appear after the stop are placed 50 to 260 m from the bus.
        Assert.All(novos, c => Assert.InRange(Vector3.Distance(c.transform.position, bus.transform.position), 50f, 260f));
    }

    [Fact]
    public void SetasViramEMotorMarchaEFreioDeMaoChegamNasRodas()
    {
        Abre(0);
        var bus = Bus;
        // Off, in neutral or on the hand brake the bus does not pull
        foreach (var tecla in new[] { KeyCode.M, KeyCode.N, KeyCode.Period })
        {
            EngineHost.Tecla(tecla);
            Segura(KeyCode.UpArrow, 1);
            // The bus starts at z 10. Each of these keeps it there through a second of throttle,
            // and pressing the key again undoes it.
            Assert.Equal(10f, bus.transform.position.z, 3);
            EngineHost.Tecla(tecla);
        }
        EngineHost.Tecla(KeyCode.R);
        Segura(KeyCode.UpArrow, 1);
        // R selects reverse, so throttle moves the bus back below z 9.
        Assert.True(bus.transform.position.z < 9);
        Segura(KeyCode.DownArrow, 1);
        Assert.True(bus.tahParado);
        EngineHost.Tecla(KeyCode.R);
        EngineHost.Pressiona(KeyCode.RightArrow);
        Segura(KeyCode.UpArrow, 3);
        // Holding the right arrow while driving forward turns the nose toward +x.
        Assert.True(bus.transform.forward.x > 0.2f);
        EngineHost.Tecla(KeyCode.Period);
        EngineHost.Frame();
        EngineHost.Frame();
        // The hand brake stops the bus within two frames.
        Assert.True(bus.tahParado);
    }

    [Fact]
    public void FPSDisplayMostraOsNumerosDoOnibus()
    {
        PlayerPrefs.SetInt("mostrarFPS", 1);
        Abre(0);
        Bus.TocaCatraca();
        EngineHost.Pressiona(KeyCode.UpArrow);
        EngineHost.Roda(1);
        string texto = Acha<Text>("FPS").text;
        Assert.Contains("ms ", texto);
        // The line joins the truncated speed, the floating origin's distance, the truncated trip
        // distance and the total.
        Assert.Contains((int)Bus.speedkmh + " km/h - DO: " + Object.FindObjectOfType<FloatingOrigin>().distanciaDaOrigem + " - DP: " + (int)Bus.distPercorrida + "m - DPT: ", texto);
        // Counts after a single turnstile ring in a fresh session.
        Assert.Contains("Catracados agora: 1 - Neste carro: 1 - Total: 1", texto);
    }

    [Fact]
    public void OrigemFlutuanteTrazOMundoDeVolta()
    {
        Abre(0);
        var fumaca = Bus.fumacaEscapamento;
        fumaca.Emit(1);
        var p = new ParticleSystem.Particle[1];
        fumaca.GetParticles(p);
        Vector3 antes = p[0].position;
        Camera.main.transform.position = new Vector3(150, 0, 40);
        EngineHost.Frame();
        // Moving the camera to (150, 0, 40) shifts everything by minus that offset. The bus at (0,
        // 0, 10) goes to (-150, 0, -30), and the sun goes from the origin to (-150, 0, -40).
        Assert.True(Bus.transform.position == new Vector3(-150, 0, -30));
        Assert.True(GameObject.Find("Sol").transform.position == new Vector3(-150, 0, -40));
        fumaca.GetParticles(p);
        // Live particles are moved by the same offset.
        Assert.True(p[0].position == antes - new Vector3(150, 0, 40));
        Assert.Equal(1f, Time.timeScale);
        // The shift leaves the time scale and the volume untouched.
        Assert.Equal(1f, AudioListener.volume);

        EngineHost.RegistraCena(5, "SemOrigem", () => { Cenas.ConstroiMapa(); new GameObject("NoFloatingOrigin"); });
        Abre(5);
        Camera.main.transform.position = new Vector3(150, 0, 40);
        EngineHost.Frame();
        // In a scene with a NoFloatingOrigin object the bus stays where it was.
        Assert.True(Bus.transform.position == new Vector3(0, 0, 10));
    }

    [Fact]
    public void CambioManualComEmbreagemNoVPPRO()
    {
        PlayerPrefs.SetInt("usarCambioManual", 1);
        PlayerPrefs.SetInt("usarEmbreagem", 1);
        EngineHost.RegistraCena(5, "VP", () =>
        {
            Cenas.ConstroiMapa();
            var vp = new GameObject("OnibusVP");
            vp.AddComponent<VPVehicleController>();
            vp.AddComponent<CYVEVIAControlesBus>().scriptCarroTipo = tipoControleCarro.VPPRO;
        });
        Abre(5);
        var controle = Acha<VPVehicleController>("OnibusVP");
        // The manual gearbox and clutch prefs reach the VPVehicleController as a manual gearbox
        // with a disk friction clutch.
        Assert.Equal(VehiclePhysics.Gearbox.Type.Manual, controle.gearbox.type);
        Assert.Equal(VehiclePhysics.Engine.ClutchType.DiskFriction, controle.clutch.type);
    }
}
