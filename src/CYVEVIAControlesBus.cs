using UnityEngine;
using System;




#pragma warning disable 0618

public partial class CYVEVIAControlesBus : MonoBehaviour
{

    void Start()
    {

        // The physics backend decides which set of controller, audio and input components gets
        // looked up. The other set keeps whatever value it already had.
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

            // Modded buses keep the gearbox and clutch types from their own setup. Only stock
            // buses get the values below.
            if (!ehMod)
            {
                if (ehCambioManual)
                {
                    scriptDirigivelVP.gearbox.type = VehiclePhysics.Gearbox.Type.Manual;
                    bool ehEmb = false;
                    // ehEmb is a local set to false just above, so this condition never selects
                    // DiskFriction.
                    if (ehEmb)
                        scriptDirigivelVP.clutch.type = VehiclePhysics.Engine.ClutchType.DiskFriction;
                    else
                        scriptDirigivelVP.clutch.type = VehiclePhysics.Engine.ClutchType.TorqueConverter;

                }
                else
                {
                    // Automatic mode always pairs with a torque converter, whatever the manual
                    // branch picks.
                    scriptDirigivelVP.gearbox.type = VehiclePhysics.Gearbox.Type.Automatic;
                    scriptDirigivelVP.clutch.type = VehiclePhysics.Engine.ClutchType.TorqueConverter;
                }
            }
        }








        try
        {
            // If no separate lit background image is assigned, the lit panel image is used for it
            // too.
            if (imgFundoPainelAceso == null && imgPainelAceso != null)
            {
                imgFundoPainelAceso = imgPainelAceso;

            }
        }
        catch { }


        // AcertaUltimaPosicao and LoadBancoPosicoes run before the gauge needles and audio sources
        // are set up.
        AcertaUltimaPosicao();

        LoadBancoPosicoes();

        try
        {
            // The needle's spawn rotation is the zero mark. The max and mid marker objects give
            // the other two reference rotations. If any reference is unassigned, the rest of this
            // block is skipped.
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

        CriaOsAudioSources();

        try
        {
            if (scriptCarroTipo == tipoControleCarro.EASYPORTS)
            {
                // The engine on/off buttons are switched off before the start state is chosen, on
                // the EASYPORTS path only.
                scriptMobileControls.DesativaBotoesLigaDesligaMotor();
                // When the bus should start running and in gear, the state flags and NDR = 1 are
                // set before LigaDesligaOnibus is called.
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
                // VPPRO buses always start off with the handbrake on. NDR is not touched on this
                // path.
                onibusLigado = false;
                motorLigado = false;
                freioDeMaoAtivado = true;
            }
        }
        catch { }



        // Passenger voices are optional. temScriptVoz caches whether a VozesPassageiros exists in
        // the scene.
        scriptVoz = (VozesPassageiros)FindObjectOfType(typeof(VozesPassageiros));
        if (scriptVoz == null)
            temScriptVoz = false;
        else
            temScriptVoz = true;



        // Restores saved window and shade states and swaps the wheel models. This must come after
        // the needle and engine setup above.
        AjeitaPecasAnimadasNoInicio();

        // Unity's implicit bool check skips wheel colliders that are unassigned or destroyed. Each
        // stored value is the collider's suspension distance at spawn.
        if ((wcL1))
        {
            wcl1y = wcL1.suspensionDistance;
        }
        if ((wcL2))
        {
            wcl2y = wcL2.suspensionDistance;
        }
        if ((wcL3))
        {
            wcl3y = wcL3.suspensionDistance;
        }
        if ((wcL4))
        {
            wcl4y = wcL4.suspensionDistance;
        }
        if ((wcR1))
        {
            wcr1y = wcR1.suspensionDistance;
        }
        if ((wcR2))
        {
            wcr2y = wcR2.suspensionDistance;
        }
        if ((wcR3))
        {
            wcr3y = wcR3.suspensionDistance;
        }
        if ((wcR4))
        {
            wcr4y = wcR4.suspensionDistance;
        }



        try
        {
            if (MEPCONTROL.TahUsandoEfeitos())
            {
                // Every light's range is doubled once per spawn when effects are on, for example
                // 10 becomes 20.
                foreach (var luzBase in luzesDoBusao)
                {
                    luzBase.range = luzBase.range * 2;
                }
            }
        }
        catch { }



        if (temArCondicionado)
        {
            // The cabin starts 3 degrees above the outside temperature, for example 25 outside
            // gives 28 inside. That value is kept as the natural temperature too.
            temperaturaInternaNatural = MEPCONTROL.temperaturaExterna + 3;
            temperaturaInterna = temperaturaInternaNatural;
        }

    }








    public void MostraEscondeVolante(bool ehPraMostrar)
    {
        try
        {
            // If transformVolante is missing, the exception also skips transformVolanteF1.
            transformVolante.gameObject.SetActive(ehPraMostrar);
            transformVolanteF1.gameObject.SetActive(ehPraMostrar);
        }
        catch { }
    }


    void AjeitaPecasAnimadasNoInicio()
    {

        // A missing key reads as 1, so on first spawn each flag starts true. Keys are scoped by
        // the GameObject's name, so buses with the same name share saved state.
        janelasAWBKabertas = (PlayerPrefs.GetInt(gameObject.name + "_AWBKopen", 1) == 1) ? true : false;
        janelasAWFRabertas = (PlayerPrefs.GetInt(gameObject.name + "_AWFRopen", 1) == 1) ? true : false;
        janelasAWDabertas = (PlayerPrefs.GetInt(gameObject.name + "_AWDopen", 1) == 1) ? true : false;
        tampaoAEM1aberto = (PlayerPrefs.GetInt(gameObject.name + "_AEM1open", 1) == 1) ? true : false;
        parasolAtivadoASU = (PlayerPrefs.GetInt(gameObject.name + "_ASUopen", 1) == 1) ? true : false;

        // The Clicou calls run right after the flags are loaded, so the animated parts are driven
        // from the restored values.
        ClicouAbrirJanelasAWBK();
        ClicouAbrirJanelasAWFR();
        ClicouAbrirJanelasAWD();
        ClicouAbrirTampoesAEM1();
        ClicouAbrirParasolASU();
        AtualizaSetaAnimada();
        AtualizaChaveIgnicao();
        AtualizaCambioManual();
        AtualizaCambioAutomatico();


        try
        {
            if (animarLimpadoresNovoAWIP)
            {
                // Only wiper animation 0 stays enabled, and indices 1 to qtdeLimpadoresAnimados -
                // 1 are turned off. limpadoresAWIP must hold at least qtdeLimpadoresAnimados
                // entries.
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
            
            // The speed needle is optional. Without a transform, usarPNSPD is false and no start
            // angles or material are read.
            usarPNSPD = (PNSPDtransformPonteiroVelocidade != null);

            if (usarPNSPD)
            {
                PNSPDstartEulerAngles = PNSPDtransformPonteiroVelocidade.localEulerAngles;
                // Renderer.material gives this renderer its own material instance, so later
                // changes don't affect other objects sharing it.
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
                // This runs only when ConfigurarRodasRuntime is set. Any child whose name contains
                // a wheel tag is moved under its wheel parent and centred there. Each tag has its
                // own try, so one failure doesn't stop the others.
                foreach (Transform child in gameObject.transform.GetComponentsInChildren<Transform>())
                {
                    try
                    {
                        // Name matching uses Contains, so a name like "xWL1y" also matches. Both
                        // the full model tag and the lite model tag go to the same parent.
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
            // The swap runs only if parentRodaE1 has a lite model child. Lite and full models are
            // then shown as exact opposites, driven by MEPCONTROL.usarBusLite.
            var acheiWLL1 = parentRodaE1.Find("WLL1");
            if (acheiWLL1 != null)
            {
                // Each wheel has its own try, so a missing parent or child skips only that wheel.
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
    /// <summary>
    /// The stored value is the inverse of the current flag: 0 when the part is open, 1 when it is
    /// closed. Load reads 1 as true, so a flag saved as true comes back false on the next spawn.
    /// </summary>
    void SalvaPecasAnimadasAoSair()
    {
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
}
