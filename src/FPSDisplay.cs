/*
 * Builds a debug text each frame with smoothed frame time and FPS, managed memory, RAM, VRAM, bus
 * speed, distances, turnstile counts, the camera's distance from the origin and tile-loading
 * state. Nothing updates while the info flag is off or the game is paused, so the text keeps its
 * last value. The bus reference and its found flag are public and must be set elsewhere.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
	private float deltaTime;
	private Text texto;

	private int msec;
	private int fps;

	public bool jaAchouCtrlBus;
	public CYVEVIAControlesBus ctrlBus;

	private float distanciaDaOrigem;
	private FloatingOrigin scriptFloatingOrigin;

	string textoTemp = string.Empty;
	string txtVel = string.Empty;
	string txtProfiler = string.Empty;
	string txtDistPercorrida = string.Empty;
	string txtDistPercorridaTotal = string.Empty;
	string txtCatracados = string.Empty;
	string txtCarregandoTiles = string.Empty;
	string textoTilesCarregados = string.Empty;

	private void Awake()
	{
		texto = GetComponent<Text>();
		// A main camera must exist at Awake; if it has no FloatingOrigin, the distance just stays
		// at zero.
		scriptFloatingOrigin = Camera.main.GetComponent<FloatingOrigin>();
	}

	private void AtualizaTextoTiles()
	{
		textoTilesCarregados = string.Empty;
		foreach (var str in GerenciaTiles.listaDeCenas)
		{
			textoTilesCarregados = textoTilesCarregados + str + ", ";
		}
	}

	private void Update()
	{
		if (!MEPCONTROL.mostrarInfo)
		{
			return;
		}

		if (CyveviaMobileControls.taPausado)
		{
			return;
		}

		// This is an exponential moving average with factor 0.1. From 0.02 s, a 0.03 s frame gives
		// 0.021 s, so msec is 21 and fps is 47 (1/0.021 = 47.6, truncated).
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		msec = (int)(deltaTime * 1000.0f);
		fps = (int)(1.0f / deltaTime);

		// Speed, distance and turnstile texts stay empty until jaAchouCtrlBus is set by other code.
		if (jaAchouCtrlBus)
		{
			txtVel = ((int)ctrlBus.speedkmh) + " km/h" + " - ";
			txtDistPercorrida = ((int)ctrlBus.distPercorrida).ToString();
			txtDistPercorridaTotal = ((int)ctrlBus.distPercorridaTotal).ToString();
			txtCatracados = "\nCatracados agora: " + ctrlBus.qtdeCatracadosSessao + " - Neste carro: " + ctrlBus.qtdeCatracadosEsteBusTotal +
				" - Total: " + ctrlBus.qtdeCatracadosGeral;
		}

		#region Floating origin
		if (scriptFloatingOrigin)
		{
			distanciaDaOrigem = scriptFloatingOrigin.distanciaDaOrigem;
		}
		#endregion

		// Outside continuous-map mode the loading text keeps whatever it last held.
		if (MEPCONTROL.ehMapaContinuo)
		{
			if (GerenciaTiles.contadorCenasCarregando > 0)
			{
				txtCarregandoTiles = "\nCarregando/descarregando cenário... (" + GerenciaTiles.contadorCenasCarregando + ")";

			}
			else
			{
				txtCarregandoTiles = string.Empty;
			}
		}

		// GC is shown in MB: 52428800 bytes gives 51200 KB, then 50.
		textoTemp = StringOperationUtil.OptimizedStringOperation.i +
			msec + "ms " + fps + "fps - " +
			"GC: " + ((int)(System.GC.GetTotalMemory(false) / 1024f) / 1024f) +
			" - RAM: " + SystemInfo.systemMemorySize +
			"MB - VRAM: " + SystemInfo.graphicsMemorySize + "MB\n" +
			txtVel +
			"DO: " + distanciaDaOrigem +
			 " - DP: " + txtDistPercorrida + "m - DPT: " + txtDistPercorridaTotal + "m " +
			txtCatracados + txtCarregandoTiles;
		texto.text = textoTemp;
	}
}
