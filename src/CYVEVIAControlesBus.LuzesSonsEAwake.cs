/*
 * Handles the bus's lights, sounds and startup. Flag fields such as setaEsquerdaAtivada,
 * luzInterna1Ativada and onibusLigado hold the wanted state. The methods here push that state onto
 * cached materials through ProcessaMaterialIluminado and onto light GameObjects through SetActive.
 * Awake reads PlayerPrefs, finds sibling components and calls AtualizaVariaveisDosObjetos, which
 * fills the MA* material and transform fields that the lighting methods read. The LigaDesliga
 * methods read their flag and never flip it, so callers set the flag first. Most scene accesses
 * sit in their own try/catch, so an unassigned reference only skips that one step.
 */
using UnityEngine;

public partial class CYVEVIAControlesBus : MonoBehaviour
{
    /// <summary>
    /// Runs after the caller has changed setaEsquerdaAtivada. It cancels the right indicator and
    /// darkens every right-side lamp object and material, but leaves the left-side visuals
    /// untouched. If setaEsquerdaAtivada is already false here, the left signal was just switched
    /// off, so acabouDeDesativarAsSetas is raised.
    /// </summary>
    void LigaDesligaSetaEsquerda()
    {
        // Only one side may blink at a time, so the opposite flag is cleared before anything else.
        setaDireitaAtivada = false;
		if (!setaEsquerdaAtivada)
		{
			acabouDeDesativarAsSetas	= true;
		}
        // Each SetActive has its own try/catch: an unassigned object throws, and the catch lets
        // the remaining steps still run.
        try
        {
            objluzSetaDireita.SetActive(false);
        }
        catch
        {
        }
        try
        {
            objluzSetaDireitaF1.SetActive(false);
        }
        catch
        {
        }
        // Desliga
		ProcessaMaterialIluminado (MAtexObjSetasD, false, corBranco, texLanternasExtAcesas);
		ProcessaMaterialIluminado (MAtexObjSetasDT1, false, corBranco, texLanternasExtAcesas);
		ProcessaMaterialIluminado (MAtexObjSetasDF1, false, corBranco, texLanternasExtAcesas);
	}

	/// <summary>
	/// Mirror of LigaDesligaSetaEsquerda. It clears the left flag and raises
	/// acabouDeDesativarAsSetas when setaDireitaAtivada is already false. It darkens only the
	/// left-side materials and lamp objects. Here materials go before objects, which makes no
	/// difference because each step stands alone.
	/// </summary>
	void LigaDesligaSetaDireita()
	{
        setaEsquerdaAtivada	= false;
		if (!setaDireitaAtivada)
		{
			acabouDeDesativarAsSetas	= true;
		}
        // Desliga
		ProcessaMaterialIluminado (MAtexObjSetasE, false, corBranco, texLanternasExtAcesas);
		ProcessaMaterialIluminado (MAtexObjSetasET1, false, corBranco, texLanternasExtAcesas);
		ProcessaMaterialIluminado (MAtexObjSetasEF1, false, corBranco, texLanternasExtAcesas);
        try
        {
            objluzSetaEsquerda.SetActive(false);
        }
        catch
        {
        }
        try
        {
            objluzSetaEsquerdaF1.SetActive(false);
        }
        catch
        {
        }
    }

	/// <summary>
	/// Turns both indicators and the hazard lights off in one call, and sets the timers
	/// setaFoiProLado and contadorResetSetas back to 0. Lens materials, lamp objects and dashboard
	/// indicator materials for both sides are darkened. AtualizaSetaAnimada runs last, so it sees
	/// the cleared flags.
	/// </summary>
	void DesligaTodasAsSetas()
	{
        setaFoiProLado          = 0f;
        contadorResetSetas      = 0f;
        setaEsquerdaAtivada     = false;
        setaDireitaAtivada      = false;
        piscaAlertaAtivado      = false;
        // Desliga setas e o pisca-alerta
        ProcessaMaterialIluminado (MAtexObjSetasD, false, corBranco, texLanternasExtAcesas);
		ProcessaMaterialIluminado (MAtexObjSetasDT1, false, corBranco, texLanternasExtAcesas);
		ProcessaMaterialIluminado (MAtexObjSetasDF1, false, corBranco, texLanternasExtAcesas);
        try
        {
            objluzSetaDireita.SetActive(false);
            objluzSetaEsquerda.SetActive(false);
        }
        catch
        {
        }
        try
        {
            objluzSetaDireitaF1.SetActive(false);
            objluzSetaEsquerdaF1.SetActive(false);
        }
        catch
        {
        }
        ProcessaMaterialIluminado (MAtexObjSetasE, false, corBranco, texLanternasExtAcesas);
		ProcessaMaterialIluminado (MAtexObjSetasET1, false, corBranco, texLanternasExtAcesas);
		ProcessaMaterialIluminado (MAtexObjSetasEF1, false, corBranco, texLanternasExtAcesas);
		// The dashboard indicator materials use imgPainelAceso instead of the exterior lens
		// texture.
		ProcessaMaterialIluminado (MAtexPaiSetas, false, corBranco, imgPainelAceso);
        // Pisca-alerta
        ProcessaMaterialIluminado (MAtexPaiSetasD, false, corBranco, imgPainelAceso);
		ProcessaMaterialIluminado (MAtexPaiSetasE, false, corBranco, imgPainelAceso);
		ProcessaMaterialIluminado (MAtexPaiSetasF1, false, corBranco, imgPainelAceso);
		ProcessaMaterialIluminado (MAtexPaiSetasDF1, false, corBranco, imgPainelAceso);
		ProcessaMaterialIluminado (MAtexPaiSetasEF1, false, corBranco, imgPainelAceso);
		AtualizaSetaAnimada();
    }

    /// <summary>
    /// Applies the current luzInterna1Ativada, luzInterna2Ativada or luzInterna3Ativada flag to
    /// interior group 1, 2 or 3, so the caller sets the flag first. Any other number matches no
    /// case and changes nothing. Each group updates its base, T1 and F1 materials, then its light
    /// objects.
    /// </summary>
    void LigaDesligaLuzInterna(int numeroDaLuz)
    {
		switch (numeroDaLuz)
		{
			case 1:
				// Desliga ou liga
				ProcessaMaterialIluminado (MAtexObjLuzInterna1, luzInterna1Ativada, corBranco, texLampadasAcesa);
				ProcessaMaterialIluminado (MAtexObjLuzInterna1T1, luzInterna1Ativada, corBranco, texLampadasAcesa);
				ProcessaMaterialIluminado (MAtexObjLuzInterna1F1, luzInterna1Ativada, corBranco, texLampadasAcesa);

				// With MEPCONTROL.usarLuzLeveNoBusao on, group 1 drives the three
				// objLuzInternaUnicaMobile objects instead of objluzInterna1 and its T1 and F1
				// objects.
				try
				{
					if (MEPCONTROL.usarLuzLeveNoBusao)
					{
						try
						{
							objLuzInternaUnicaMobile.SetActive(luzInterna1Ativada);
						}
						catch
						{
						}
						try
						{
							objLuzInternaUnicaMobileF1.SetActive(luzInterna1Ativada);
						}
						catch
						{
						}
						try
						{
							objLuzInternaUnicaMobileT1.SetActive(luzInterna1Ativada);
						}
						catch
						{
						}
					}
					else
					{
						try
						{
							objluzInterna1.SetActive(luzInterna1Ativada);
						}
						catch
						{
						}
						try
						{
							objluzInterna1F1.SetActive(luzInterna1Ativada);
						}
						catch
						{
						}
						try
						{
							objluzInterna1T1.SetActive(luzInterna1Ativada);
						}
						catch
						{
						}
					}
				}
				catch
				{
				}
				break;
			case 2:
				// Desliga ou liga
				ProcessaMaterialIluminado (MAtexObjLuzInterna2, luzInterna2Ativada, corBranco, texLampadasAcesa);
                ProcessaMaterialIluminado(MAtexObjLuzInterna2T1, luzInterna2Ativada, corBranco, texLampadasAcesa);
                ProcessaMaterialIluminado(MAtexObjLuzInterna2F1, luzInterna2Ativada, corBranco, texLampadasAcesa);
                try
				{
					// When usarLuzLeveNoBusao is on, groups 2 and 3 change only their materials
					// and leave their light objects as they were.
					if (MEPCONTROL.usarLuzLeveNoBusao)
					{
					}
					else
					{
						try
						{
							objluzInterna2.SetActive(luzInterna2Ativada);
						}
						catch
						{
						}
						try
						{
							objluzInterna2F1.SetActive(luzInterna2Ativada);
						}
						catch
						{
						}
						try
						{
							objluzInterna2T1.SetActive(luzInterna2Ativada);
						}
						catch
						{
						}
					}
				}
				catch
				{
				}
				break;
			case 3:
				// Desliga ou liga
				ProcessaMaterialIluminado (MAtexObjLuzInterna3, luzInterna3Ativada, corBranco, texLampadasAcesa);
                ProcessaMaterialIluminado(MAtexObjLuzInterna3T1, luzInterna3Ativada, corBranco, texLampadasAcesa);
                ProcessaMaterialIluminado(MAtexObjLuzInterna3F1, luzInterna3Ativada, corBranco, texLampadasAcesa);
                try
				{
					// Same rule as group 2: with usarLuzLeveNoBusao on, only the materials follow
					// luzInterna3Ativada.
					if (MEPCONTROL.usarLuzLeveNoBusao)
					{
					}
					else
					{
						try
						{
							objluzInterna3.SetActive(luzInterna3Ativada);
						}
						catch
						{
						}
						try
						{
							objluzInterna3F1.SetActive(luzInterna3Ativada);
						}
						catch
						{
						}
						try
						{
							objluzInterna3T1.SetActive(luzInterna3Ativada);
						}
						catch
						{
						}
					}
				}
				catch
				{
				}
				break;
		}
    }

	/// <summary>
	/// DesligaTodasAsSetas first darkens the indicators and hazards. After that, the headlight,
	/// wiper and interior-light flags are cleared. For headlights, wipers and interior lights this
	/// method only changes the flags and makes no material or SetActive calls.
	/// </summary>
	void DesligaTodasAsLuzes()
	{
		DesligaTodasAsSetas();

        farolAltoAceso			= false;
		farolBaixoAceso			= false;
		// These three repeat what DesligaTodasAsSetas already set, so the result is the same
		// either way.
		setaDireitaAtivada		= false;
		setaEsquerdaAtivada		= false;
		piscaAlertaAtivado		= false;
		limpadoresAtivados		= false;
        luzInterna1Ativada      = false;
        luzInterna2Ativada      = false;
        luzInterna3Ativada      = false;
    }

    /// <summary>
    /// Reacts to onibusLigado after the caller has set it. True plays the electric start sound.
    /// False plays the shutdown sound and also turns off all lights and the air conditioning. Both
    /// paths then pass onibusLigado to the destination signs and to each ignition-dependent
    /// material and object, and end with AtualizaChaveIgnicao.
    /// </summary>
    void LigaDesligaOnibus()
    {
        if (onibusLigado)                       // liga
        {
            TocaSom(ASsomLigandoEletrica);
            // LigaDesligaMotorEVP5 checks for EVP5 itself as well, so the motor sound only plays
            // for that car type.
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                LigaDesligaMotorEVP5();
            }
        }
        else                                    // desliga
        {
            TocaSom(ASsomDesligandoEletrica);
            if (scriptCarroTipo == tipoControleCarro.EVP5)
            {
                LigaDesligaMotorEVP5();
            }
            // Lights are cleared before the shared block below, which then darkens the panel and
            // interior materials because onibusLigado is false.
            DesligaTodasAsLuzes();
			DesligaArCondicionadoAgora();
        }
        scriptLetreiro.LigaDesligaLetreiros(onibusLigado);
        ProcessaMaterialIluminado (MAtexObjetosAcesosBusaoLigado, onibusLigado, corBranco, imgInteriorAceso);
        ProcessaMaterialIluminado (MAtexObjetosAcesosBusaoLigadoT1, onibusLigado, corBranco, imgInteriorAceso);
        ProcessaMaterialIluminado (MAtexObjetosAcesosBusaoLigadoF1, onibusLigado, corBranco, imgInteriorAceso);

		// The panel backlight and the needles use corMeio instead of corBranco.
		ProcessaMaterialIluminado (MAtexPainelAceso, onibusLigado, corMeio, imgFundoPainelAceso);
		ProcessaMaterialIluminado (MAtexPainelAcesoF1, onibusLigado, corMeio, imgFundoPainelAceso);

		ProcessaMaterialIluminado (MApntVelocidade, onibusLigado, corMeio, imgPonteirosAcesos);
		ProcessaMaterialIluminado (MApntRPM, onibusLigado, corMeio, imgPonteirosAcesos);
		ProcessaMaterialIluminado (MApntNaoAnimados, onibusLigado, corMeio, imgPonteirosAcesos);

        // Novos PPSD
        if (animarVelocidadeNovoPPSD)
        {
            // Renderer.material gives each renderer its own material instance, so every PPSD
            // needle is lit or darkened on its own.
            try
            {
                foreach (MeshRenderer mr in ponteirosVelocidadePPSD)
                {
                    ProcessaMaterialIluminado (mr.material, onibusLigado, corMeio, imgPonteirosAcesos);
                }
            }
            catch
            {
            }
        }

        // Novos PPRPM
        if (animarRPMNovoPPRPM)
        {
            try
            {
                foreach (MeshRenderer mr in ponteirosRPMPPRPM)
                {
                    ProcessaMaterialIluminado (mr.material, onibusLigado, corMeio, imgPonteirosAcesos);
                }
            }
            catch
            {
            }
        }


        ProcessaMaterialIluminado (MApntVelocidadeF1, onibusLigado, corMeio, imgPonteirosAcesos);
		ProcessaMaterialIluminado (MApntRPMF1, onibusLigado, corMeio, imgPonteirosAcesos);
		ProcessaMaterialIluminado (MApntNaoAnimadosF1, onibusLigado, corMeio, imgPonteirosAcesos);
		// The ON and OFF gear button materials get the same onibusLigado value, so none of them
		// stays lit with the bus off.
		ProcessaMaterialIluminado (MAtexcambioAAUDXON, onibusLigado, corBranco, texBotoesCambio);
		ProcessaMaterialIluminado (MAtexcambioAAUDXOFF, onibusLigado, corBranco, texBotoesCambio);
		ProcessaMaterialIluminado (MAtexcambioAAUNXON, onibusLigado, corBranco, texBotoesCambio);
		ProcessaMaterialIluminado (MAtexcambioAAUNXOFF, onibusLigado, corBranco, texBotoesCambio);
		ProcessaMaterialIluminado (MAtexcambioAAURXON, onibusLigado, corBranco, texBotoesCambio);
		ProcessaMaterialIluminado (MAtexcambioAAURXOFF, onibusLigado, corBranco, texBotoesCambio);

		try
		{
			objLuzEletricaLigada.SetActive(onibusLigado);
		}
		catch
		{
		}
		try
		{
			objLuzEletricaLigadaT1.SetActive(onibusLigado);
		}
		catch
		{
		}
		// Atualiza chave IGNIÇÃO
		AtualizaChaveIgnicao();
    }

    /// <summary>
    /// Plays the engine start or stop sound that matches onibusLigado, but only when
    /// scriptCarroTipo is EVP5; other types get no sound from here.
    /// </summary>
    void LigaDesligaMotorEVP5()
    {
        if (scriptCarroTipo == tipoControleCarro.EVP5)
        {
            if (onibusLigado)
            {
                TocaSom(ASsomLigandoMotor);
            }
            else
            {
                TocaSom(ASsomDesligandoMotor);
            }
        }
    }

    /// <summary>
    /// Turns each mirror camera on or off from its usarEspelho flag and shortens the side mirrors'
    /// draw distance relative to the player's view distance.
    /// </summary>
    void AtualizaEspelhosMobile()
    {
        try
        {
            camEspEsq.SetActive(usarEspelhoEsq);
        }
        catch
        {
        }
        try
        {
            camEspDir.SetActive(usarEspelhoDir);
        }
        catch
        {
        }
        try
        {
            camEspMeio.SetActive(usarEspelhoMeio);
        }
        catch
        {
        }
        // Example: with the default of 300, the side mirrors get 300 × 0.7 = 210, or 300 × 0.5 =
        // 150 when MEPCONTROL.otimizarEspelhos is set.
        float distanciaVisivel	= PlayerPrefs.GetFloat("distanciaVisivel", 300);
        float diminuicao = distanciaVisivel * 0.7f;
        if (MEPCONTROL.otimizarEspelhos)
        {
            diminuicao = distanciaVisivel * 0.5f;
        }
        // Only the left and right cameras get the shorter far clip plane; camEspMeio keeps its
        // own.
        try
        {
            camEspEsq.GetComponent<Camera>().farClipPlane = diminuicao;
        }
        catch
        {
        }
        try
        {
            camEspDir.GetComponent<Camera>().farClipPlane = diminuicao;
        }
        catch
        {
        }
    }

    /// <summary>
    /// The isPlaying check keeps repeated calls from restarting the validator sound while it plays.
    /// </summary>
    public void TocaValidador()
    {
        if (!ASsomValidador.isPlaying)
        {
            TocaSom(ASsomValidador);
        }
    }

    /// <summary>
    /// Counts a turnstile pass and plays its sound only after the previous turnstile sound has
    /// finished. Rapid repeat calls therefore add one count, not several.
    /// </summary>
    public void TocaCatraca()
    {
        if (!ASsomCatraca.isPlaying)
        {
            try
            {
				// The session, per-bus and overall counters rise together. Awake loads the per-bus
				// and overall counters from PlayerPrefs and sets the session counter to zero.
				qtdeCatracadosSessao++;
				qtdeCatracadosEsteBusTotal++;
				qtdeCatracadosGeral++;
			}
            catch
            {
            }
            TocaSom(ASsomCatraca);
            // ATU1
            if (animarCatracaATU1)
            {
                // ParaCatracaATU1 is called by its string name after tempoResetCatracaATU1
                // seconds, so renaming that method means updating this string.
                podeAnimarCatracaATU1 = true;
                jaResetouCatracaATU1 = false;
                Invoke("ParaCatracaATU1", tempoResetCatracaATU1);
            }
        }
    }

    /// <summary>
    /// Rings the stop bell at most once until something clears jaTocouCampainha. If an exit door is
    /// already open, the request is marked as handled and no sound plays.
    /// </summary>
    public void TocaCampainha()
    {
        if (jaTocouCampainha)
        {
            return;
        }
        if (scritptPortas.TemPortaDeSaidaAberta())
        {
            jaTocouCampainha = true;
            return;
        }
        // Agora toca
        jaTocouCampainha = true;
        // Toca mesmo
        TocaSom(ASsomCampainha);
        // Simula fala do cobrador
        cobradorJaAvisouQueDesceuTodoMundo = false;
        // After 10 seconds, CobradorAvisaQueDesceuTodoMundo starts running every 3 seconds by
        // string name. InvokeRepeating keeps calling it until CancelInvoke stops it.
        InvokeRepeating("CobradorAvisaQueDesceuTodoMundo", 10, 3);
    }

    /// <summary>
    /// Plays the brake-pedal sound, first swapping in a random clip when usarMultiSomFreoPisada is
    /// on.
    /// </summary>
    public void TocaFreioPisada()
    {
        try
        {
            // Troca som freio
            if (usarMultiSomFreoPisada)
            {
                // Random.Range with int arguments never returns the maximum, so
                // qtdeMultiSomFreioPisada = 3 picks index 0, 1 or 2. A count larger than the array
                // throws, and the catch then skips TocaSom too.
                ASsomFreioPisada.clip = multiSomFreioPisada[Random.Range(0, qtdeMultiSomFreioPisada)];
            }
            // Fim troca som freio
            TocaSom(ASsomFreioPisada);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Prepares the bus. It halves the indicator interval, finds sibling components, applies player
    /// settings from PlayerPrefs, caches materials, and loads stats and optional prefabs. The
    /// lighting methods read the MA* fields that AtualizaVariaveisDosObjetos fills here.
    /// </summary>
    void Awake()
    {
		// The inspector value is halved each time Awake runs: an intervaloDasSetas of 1 becomes
		// 0.5.
		intervaloDasSetas				= intervaloDasSetas * 0.5f;
        try
        {
            scritptPortas               = GetComponent<CYVEVIACtrlPortasPeds>();
        }
        catch
        {
        }
        try
        {
            scriptLetreiro              = GetComponent<TrocaItinerario>();
        }
        catch
        {
        }
		// v2.0.6 - Agora a massa do objeto é definida pelo usuário
        try
        {
			// A missing corpoRigido logs an error, then corpoRigido.mass throws, and the catch
			// leaves massaPadraoDoBusao unset.
			if (corpoRigido == null)
			{
				Debug.LogError("FAVOR CONFIGURAR O CORPORIGIDO NO SCRIPT CyveviaControlesBus!");
			}
            massaPadraoDoBusao              = corpoRigido.mass;
        }
        catch
        {
        }
        try
        {
            // An assigned jointArticulado1 is kept. Only a null one falls back to a
            // ConfigurableJoint on this object, and it stays null if there is none.
            if (jointArticulado1 == null)
            {
                jointArticulado1 = GetComponent<ConfigurableJoint>();
            }
        }
        catch
        {
        }
        // This Destroy has no try/catch, so fumacaEscapamento must be assigned whenever player
        // particles are off.
        if (!MEPCONTROL.usarParticulasJogador)
        {
            Destroy(fumacaEscapamento.gameObject);
        }
        // Carrega espelhos normais
        usarEspelhoEsq = (PlayerPrefs.GetInt("retrovisorEsq", 0) == 1);
        usarEspelhoDir = (PlayerPrefs.GetInt("retrovisorDir", 0) == 1);
        usarEspelhoMeio = (PlayerPrefs.GetInt("retrovisorMeio", 0) == 1);
        AtualizaEspelhosMobile();
        AtualizaVariaveisDosObjetos();
        // Avarias
        temAnjoDaGuarda                 = (PlayerPrefs.GetInt("travaDasPortas", 1) == 1);
        // With cabecaMove set to 0, the physics components on the parent of posicaoCamF1 are
        // destroyed. The joints are listed before the Rigidbody, since Unity joints require a
        // Rigidbody on their object.
        if (PlayerPrefs.GetInt("cabecaMove", 1) == 0)
        {   // Jogador não quer bater cabeça...
            try
            {
                Destroy(posicaoCamF1.parent.gameObject.GetComponent<HingeJoint>());
            }
            catch
            {
            }
            try
            {
                Destroy(posicaoCamF1.parent.gameObject.GetComponent<ConfigurableJoint>());
            }
            catch
            {
            }
            try
            {
                Destroy(posicaoCamF1.parent.gameObject.GetComponent<Rigidbody>());
            }
            catch
            {
            }
        }
        // Cria prefab de reflexos (caso o usuário queira sem SSR)
        if (MEPCONTROL.usarReflexos && !MEPCONTROL.usarReflexosSSR)
        {
            refProbe = Instantiate(Resources.Load("refProbeReflexosBus") as GameObject);
            refProbe.transform.SetParent(this.transform);
            refProbe.transform.localPosition = Vector3.zero;
            refProbe.transform.localRotation = Quaternion.identity;
        }
        // distância total percorrida deste BUS
        cameraAtual                     = Camera.main;
        strNomeDoBusAtual               = PlayerPrefs.GetString("bus", "pbc");
        distPercorridaTotal		        = PlayerPrefs.GetFloat("DPT_" + strNomeDoBusAtual, 0);
        qtdeCatracadosSessao            = 0;
        qtdeCatracadosEsteBusTotal      = PlayerPrefs.GetInt("Catracados_" + strNomeDoBusAtual, 0);
        qtdeCatracadosGeral             = PlayerPrefs.GetInt("CatracadosGeral", 0);
        // Usar som de freio multi?
        if (usarMultiSomFreoPisada)
        {
            usarMultiSomFreoPisada = (PlayerPrefs.GetInt("tgUsarFreioSimplesBT5", 0) == 0);
        }
        // Cobrador => difícil prever no editor, melhor quando instancíamos
        if (MEPCONTROL.usarCobrador && temCobrador)
        {
            try
            {
                GameObject go           = Instantiate(Resources.Load("cobrador")) as GameObject;
                if (go != null)
                {
                    go.transform.SetParent(posCobrador);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localRotation = Quaternion.identity;
                    try
                    {
                        scriptCobrador      = go.GetComponent<cobradorFala>();
                    }
                    catch
                    {
                        Debug.LogError("Deu ruim ao associar o script do cobrador!");
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Caches transforms and material references from the inspector objects into the transform* and
    /// MA* fields that the lighting methods use. The groups are, in order: base, T1, needles and
    /// panel, automatic gear buttons, then F1. Each assignment has its own try/catch, so an
    /// unassigned object leaves only its own field unchanged.
    /// </summary>
    void AtualizaVariaveisDosObjetos()
    {
        // Transforms
        try
        {
            transformVolante                = pecaVolante.transform;
        }
        catch
        {
        }
        try
        {
            transformPntVelocidade          = pntVelocidade.transform;
        }
        catch
        {
        }
        try
        {
            transformPntRPM                 = pntRPM.transform;
        }
        catch
        {
        }
        // Texturas do painel e interior principal
        try
        {
            // Renderer.material returns an instance owned by that renderer, so later changes light
            // only this object and not others sharing the asset.
            MAtexLanternasAcesas            = texLanternasAcesas.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjetosAcesosBusaoLigado   = texObjetosAcesosBusaoLigado.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzFarolAlto            = texObjLuzFarolAlto.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzFarolBaixo           = texObjLuzFarolBaixo.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasE                  = texObjSetasE.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasD                  = texObjSetasD.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasRe                 = texObjSetasRe.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasFreio              = texObjSetasFreio.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasFreio2             = texObjSetasFreio2.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzInterna1             = texObjLuzInterna1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzInterna2             = texObjLuzInterna2.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzInterna3             = texObjLuzInterna3.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjParadaSolicitada        = texObjParadaSolicitada.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        // Texturas do painel e interior principal
        try
        {
            // T1 materials are cached like the base group. LigaDesligaOnibus, the indicator
            // methods and LigaDesligaLuzInterna update them alongside the base ones.
            MAtexLanternasAcesasT1          = texLanternasAcesasT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjetosAcesosBusaoLigadoT1 = texObjetosAcesosBusaoLigadoT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzFarolAltoT1          = texObjLuzFarolAltoT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzFarolBaixoT1         = texObjLuzFarolBaixoT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasET1                = texObjSetasET1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasDT1                = texObjSetasDT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasReT1               = texObjSetasReT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasFreioT1            = texObjSetasFreioT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasFreio2T1           = texObjSetasFreio2T1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzInterna1T1           = texObjLuzInterna1T1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzInterna2T1           = texObjLuzInterna2T1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzInterna3T1           = texObjLuzInterna3T1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjParadaSolicitadaT1      = texObjParadaSolicitadaT1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        // Texturas do painel e interior principal
        try
        {
            // The needle materials come from the same objects whose transforms were cached above,
            // so one object supplies both its transform field and its material field.
            MApntVelocidade                 = pntVelocidade.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MApntRPM                        = pntRPM.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MApntNaoAnimados                = pntNaoAnimados.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPainelAceso                = texPainelAceso.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiSetas                   = texPaiSetas.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiSetasD                  = texPaiSetasD.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiSetasE                  = texPaiSetasE.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiBateria                 = texPaiBateria.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiFreioMaoLuz             = texPaiFreioMaoLuz.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiFarolBaixo              = texPaiFarolBaixo.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiFarolAlto               = texPaiFarolAlto.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiParadaSolicitada        = texPaiParadaSolicitada.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiFreio                   = texPaiFreio.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        // Texturas de cambio automático
        try
        {
            // The gear button fields already hold renderers, so their .material is read directly
            // without GetComponent.
            MAtexcambioAAUDXOFF             = cambioAAUDXOFF.material;
        }
        catch
        {
        }
        try
        {
            MAtexcambioAAUDXON              = cambioAAUDXON.material;
        }
        catch
        {
        }
        try
        {
            MAtexcambioAAUNXOFF             = cambioAAUNXOFF.material;
        }
        catch
        {
        }
        try
        {
            MAtexcambioAAUNXON              = cambioAAUNXON.material;
        }
        catch
        {
        }
        try
        {
            MAtexcambioAAURXOFF             = cambioAAURXOFF.material;
        }
        catch
        {
        }
        try
        {
            MAtexcambioAAURXON              = cambioAAURXON.material;
        }
        catch
        {
        }

        // F1 - Transforms
        try
        {
            // The F1 transforms repeat the base steering wheel and needle trio, taken from the F1
            // objects.
            transformVolanteF1              = pecaVolanteF1.transform;
        }
        catch
        {
        }
        try
        {
            transformPntVelocidadeF1        = pntVelocidadeF1.transform;
        }
        catch
        {
        }
        try
        {
            transformPntRPMF1               = pntRPMF1.transform;
        }
        catch
        {
        }
        // F1 - Texturas do painel e interior principal
        try
        {
            MAtexLanternasAcesasF1          = texLanternasAcesasF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjetosAcesosBusaoLigadoF1   = texObjetosAcesosBusaoLigadoF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzFarolAltoF1          = texObjLuzFarolAltoF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzFarolBaixoF1         = texObjLuzFarolBaixoF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasEF1                = texObjSetasEF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasDF1                = texObjSetasDF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasReF1               = texObjSetasReF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasFreioF1            = texObjSetasFreioF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjSetasFreio2F1           = texObjSetasFreio2F1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzInterna1F1           = texObjLuzInterna1F1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzInterna2F1           = texObjLuzInterna2F1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjLuzInterna3F1           = texObjLuzInterna3F1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexObjParadaSolicitadaF1      = texObjParadaSolicitadaF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }

        // F1 - 
        try
        {
            // The F1 needle and panel materials get the same onibusLigado value as the base group
            // in LigaDesligaOnibus. Their indicator panel materials are darkened by
            // DesligaTodasAsSetas.
            MApntVelocidadeF1               = pntVelocidadeF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MApntRPMF1                      = pntRPMF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MApntNaoAnimadosF1              = pntNaoAnimadosF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPainelAcesoF1              = texPainelAcesoF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiSetasF1                 = texPaiSetasF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiSetasDF1                = texPaiSetasDF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiSetasEF1                = texPaiSetasEF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiBateriaF1               = texPaiBateriaF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiFreioMaoLuzF1           = texPaiFreioMaoLuzF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiFarolBaixoF1            = texPaiFarolBaixoF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiFarolAltoF1             = texPaiFarolAltoF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
        try
        {
            MAtexPaiParadaSolicitadaF1      = texPaiParadaSolicitadaF1.GetComponent<Renderer>().material;
        }
        catch
        {
        }
    }
}
