/*
 * Keeps the camera near the world origin by shifting every scene's root objects and all
 * world-space particles by the camera position once it drifts too far. FixedUpdate records the
 * distance each physics step. It shifts only when no tile scenes are loading and a player bus is
 * assigned: beyond 100 units when the bus is stopped, or beyond 9999 units in any case. During the
 * shift, time is frozen and audio muted, or the bus rigidbodies are made kinematic. A coroutine
 * restores them after the next fixed step.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Camera))]
public class FloatingOrigin : MonoBehaviour
{
	public enum TipoFloatingOrigin
	{
		desativado,
		pausarRigidBody,
		moverContinuamente
	}

	private TipoFloatingOrigin tipoFO = TipoFloatingOrigin.moverContinuamente;

	private bool desativarColliders;

	public Vector3 cameraPosition;

	public float distanciaDaOrigem;
	public CYVEVIAControlesBus scriptJogador;

	private ParticleSystem.Particle[] parts;

	private bool findOnlyRootObjects = true;

	private bool ativarMovida = true;

	private float thresholdParado = 100;
	private float thresholdAndando = 9999;

	private float volumeAnterior = 1f;


	private IEnumerator ResetaRigidBodies()
	{
		yield return new WaitForFixedUpdate();
		scriptJogador.SetRigidBodiesAsKinematic(false);
		scriptJogador.AcertaUltimaPosicao();
	}

	private IEnumerator ResetaTimeScale()
	{
		yield return new WaitForFixedUpdate();
		Time.timeScale = 1;
		AudioListener.volume = volumeAnterior;
	}

	private IEnumerator RebuildWiresAgora()
	{
		yield return new WaitForFixedUpdate();
	}

	private void Awake()
	{
		// A scene object named NoFloatingOrigin turns shifting off and removes this component.
		ativarMovida = GameObject.Find("NoFloatingOrigin") == null;
		Debug.Log("Floating origin ativado: " + ativarMovida);

		// With auto sync off, moved transforms reach physics only at the next simulation step or
		// an explicit sync.
		Physics.autoSyncTransforms = false;
		Debug.Log("Physics.autoSyncTransforms ativado: " + Physics.autoSyncTransforms);

		if (!ativarMovida)
		{
			Destroy(this);
		}
	}

	/// <summary>
	/// Distance is measured every step, even when no shift can happen, so FPSDisplay can still show
	/// it.
	/// </summary>
	private void FixedUpdate()
	{
		cameraPosition = transform.position;
		distanciaDaOrigem = cameraPosition.magnitude;

		if (!ativarMovida)
		{
			return;
		}

		if (GerenciaTiles.contadorCenasCarregando > 0)
		{
			return;
		}
		
		if (scriptJogador != null)
		{
			if (distanciaDaOrigem < thresholdAndando)
			{
				if (scriptJogador.tahParado)
				{
					if (distanciaDaOrigem > thresholdParado)
					{
						//Chama logo
						this.EfetuaMovidaAgora();
					}
				}
			}
			else
			{
				//Chama logo
				this.EfetuaMovidaAgora();
			}
		}
	}

	private void EfetuaMovidaAgora()
	{
		switch (tipoFO)
		{
			case TipoFloatingOrigin.pausarRigidBody:
				{
					scriptJogador.SetRigidBodiesAsKinematic(true);
					break;
				}
			case TipoFloatingOrigin.moverContinuamente:
				{
					//Pausa o tempo pra executar isso aqui enquanto a AI termina o que tem a fazer
					
					Time.timeScale = 0;
					// Saved so ResetaTimeScale can restore the listener volume after the shift.
					volumeAnterior = AudioListener.volume;
					AudioListener.volume = 0f;
					break;
				}
		}


		if (findOnlyRootObjects)
		{
			try
			{
				for (int i = 0; i < SceneManager.sceneCount; i++)
				{
					GameObject[] objects = SceneManager.GetSceneAt(i).GetRootGameObjects();
					foreach (var go in objects)
					{
						// Only roots are moved; children follow through their parents.
						go.transform.position -= cameraPosition;
					}
				}
			}
			catch
			{
				Debug.LogError("Deu ruim no try do floating origin!");
			}
		}
		else
		{
			UnityEngine.Object[] transforms = UnityEngine.Object.FindObjectsOfType(typeof(Transform));
			foreach (UnityEngine.Object t in transforms)
			{
				Transform transformObject = t as Transform;
				if (transformObject.parent == null)
				{
					transformObject.position -= cameraPosition;
				}
			}
		}

		UnityEngine.Object[] particleSystems = UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem));
		foreach (UnityEngine.Object p in particleSystems)
		{
			ParticleSystem partSystem = p as ParticleSystem;
			if (partSystem.simulationSpace != ParticleSystemSimulationSpace.World)
			{
				continue;
			}
			int maxParticles = partSystem.maxParticles;
			if (maxParticles <= 0)
			{
				continue;
			}
			bool isPaused = partSystem.isPaused;
			bool isPlaying = partSystem.isPlaying;
			if (!isPaused)
			{
				partSystem.Pause();
			}
			// One buffer is reused across systems and grows only when a system can hold more
			// particles than it has room for.
			if (parts == null || parts.Length < maxParticles)
			{
				parts = new ParticleSystem.Particle[maxParticles];
			}
			int getParts = partSystem.GetParticles(parts);
			for (int i = 0; i < getParts; i++)
			{
				parts[i].position -= cameraPosition;
			}
			// Only the particles read back are written, so leftover slots from a larger earlier
			// system are ignored.
			partSystem.SetParticles(parts, getParts);
			// Only systems that were playing before the shift are resumed.
			if (isPlaying)
			{
				partSystem.Play();
			}
		}
		switch (tipoFO)
		{
			case TipoFloatingOrigin.pausarRigidBody:
				{
					StartCoroutine(ResetaRigidBodies());
					break;
				}

			case TipoFloatingOrigin.moverContinuamente:
				{
					StartCoroutine(ResetaTimeScale());
					break;
				}
		}
	}
}
