/*
 * Loads the saved extra options into the UI controls in Awake. When Escape is released or
 * clicouVoltar is called, it writes each toggle as 1 or 0 and the slider as a float to
 * PlayerPrefs, saves them and loads scene index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cenaOpcoesExtras2 : MonoBehaviour {
	public Toggle tgInverterEmbreagemAceleraThrustmaster;
	public Toggle tgUseTurboAudioSource;
	public Slider sliderMultiplicadorFreio;
	public Toggle tgUsarCamera2;
	public Toggle tgUsarFreioSimplesBT5;

	// Update is called once per frame
	public void Update () {
		// GetKeyUp is true only in the frame the key is released, so holding Escape saves and
		// leaves once.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			clicouVoltar();
		}
	}

	public void clicouVoltar() {
		if (tgInverterEmbreagemAceleraThrustmaster.isOn == true) {
			PlayerPrefs.SetInt("inverterAceleradorEEmbreagemT",1);
		} else {
			PlayerPrefs.SetInt("inverterAceleradorEEmbreagemT",0);
		}

		if (tgUseTurboAudioSource.isOn == true) {
			PlayerPrefs.SetInt("useTurboAudio",1);
		} else {
			PlayerPrefs.SetInt("useTurboAudio",0);
		}

		if (tgUsarCamera2.isOn == true) {
			PlayerPrefs.SetInt("usarCamera2",1);
		} else {
			PlayerPrefs.SetInt("usarCamera2",0);
		}
		if (tgUsarFreioSimplesBT5.isOn == true) {
			PlayerPrefs.SetInt("tgUsarFreioSimplesBT5",1);
		} else {
			PlayerPrefs.SetInt("tgUsarFreioSimplesBT5",0);
		}

		PlayerPrefs.SetFloat("multiplicadorFreioVolante",sliderMultiplicadorFreio.value);
		// Writes the preferences to storage before the scene change unloads this object.
		PlayerPrefs.Save();
		SceneManager.LoadScene(0);
	}

	void Awake() {
		// Each key must match the one written in clicouVoltar, or the stored value falls back to
		// the default here.
		tgInverterEmbreagemAceleraThrustmaster.isOn = (PlayerPrefs.GetInt("inverterAceleradorEEmbreagemT",0) == 1);
		tgUseTurboAudioSource.isOn = (PlayerPrefs.GetInt("useTurboAudio",0) == 1);
		// With no stored value, the slider starts at 1.
		sliderMultiplicadorFreio.value = PlayerPrefs.GetFloat("multiplicadorFreioVolante",1f);
		tgUsarFreioSimplesBT5.isOn = (PlayerPrefs.GetInt("tgUsarFreioSimplesBT5",0) == 1);
		tgUsarCamera2.isOn = (PlayerPrefs.GetInt("usarCamera2",0) == 1);
	}
}
