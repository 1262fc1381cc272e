/*
 * Checks three things through the engine host. First, the extra options screen saves its toggles
 * and brake slider to the prefs and shows them again after a restart. Second, a DoNotDestroy
 * object keeps itself and its children across a scene load while other objects are removed. Third,
 * CyveviaUtils smooths vectors and floats as expected. Each test drives scenes, keys and frames
 * through EngineHost, then asserts on the scene or on the prefs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The extra options screen, DoNotDestroy and CyveviaUtils.</summary>
public class BaseTestes : Base
{
    [Fact]
    public void OpcoesExtrasSalvamEVoltamAoAbrirDeNovo()
    {
        Abre(1);
        var opcoes = Acha<cenaOpcoesExtras2>("OpcoesExtras");
        // The slider starts at 1 on fresh prefs, so the later 1.5 can only come from the saved
        // value.
        Assert.Equal(1f, opcoes.sliderMultiplicadorFreio.value);
        opcoes.tgUsarCamera2.isOn = true;
        opcoes.tgUseTurboAudioSource.isOn = true;
        opcoes.sliderMultiplicadorFreio.value = 1.5f;
        // Escape leaves the screen and must land on the map scene.
        EngineHost.Tecla(KeyCode.Escape);
        Assert.Equal(Cenas.Mapa, SceneManager.GetActiveScene().name);

        // A new start reads the prefs file back.
        EngineHost.Reinicia(pasta);
        // After the restart the scenes are registered again before the screen is opened.
        Cenas.Registra();
        Abre(1);
        opcoes = Acha<cenaOpcoesExtras2>("OpcoesExtras");
        Assert.True(opcoes.tgUsarCamera2.isOn);
        Assert.True(opcoes.tgUseTurboAudioSource.isOn);
        // Toggles that were never touched must come back off.
        Assert.False(opcoes.tgInverterEmbreagemAceleraThrustmaster.isOn);
        Assert.False(opcoes.tgUsarFreioSimplesBT5.isOn);
        Assert.Equal(1.5f, opcoes.sliderMultiplicadorFreio.value);
        // The slider value is stored under this pref key as a float.
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("multiplicadorFreioVolante"));
    }

    [Fact]
    public void DoNotDestroyMantemObjetoEFilhosAoTrocarDeCena()
    {
        EngineHost.RegistraCena(5, "Comeco", () =>
        {
            var mantido = new GameObject("Mantido");
            mantido.AddComponent<DoNotDestroy>();
            EngineHost.Filho(mantido, "Filho");
            new GameObject("Passageiro");
        });
        EngineHost.RegistraCena(6, "Depois", () => new GameObject("Novo"));
        Abre(5);
        SceneManager.LoadScene(6);
        EngineHost.Frame();
        Assert.NotNull(GameObject.Find("Mantido"));
        Assert.NotNull(GameObject.Find("Mantido").transform.Find("Filho"));
        // An object without DoNotDestroy is gone after the load, while the new scene's own object
        // is there.
        Assert.Null(GameObject.Find("Passageiro"));
        Assert.NotNull(GameObject.Find("Novo"));
    }

    [Fact]
    public void LowPassFilterSementeEMistura()
    {
        Vector3 buffer = new Vector3(5, 5, 5);
        // With the last argument true the filter seeds: the output and the buffer both become the
        // input, and the old buffer (5, 5, 5) plays no part.
        Assert.Equal(new Vector3(10, 0, -4), CyveviaUtils.lowPassFilter(new Vector3(10, 0, -4), ref buffer, 0.2f, true));
        Assert.Equal(new Vector3(10, 0, -4), buffer);

        buffer = Vector3.zero;
        Vector3 saida = CyveviaUtils.lowPassFilter(new Vector3(10, 20, -5), ref buffer, 0.2f, false);
        // From a zero buffer with factor 0.2, 0 + 0.2 × (10, 20, -5) gives (2, 4, -1), and that
        // value is written back to the buffer.
        Assert.Equal(new Vector3(2, 4, -1), saida);
        Assert.Equal(saida, buffer);
        // A factor of 0 leaves the output at the buffer, whatever the input.
        Assert.Equal(saida, CyveviaUtils.lowPassFilter(new Vector3(99, 99, 99), ref buffer, 0f, false));
    }

    [Fact]
    public void LowPassFloatAplicaDeltaTime()
    {
        Abre(1);
        // Only the step is scaled: output + s * (input - output) * deltaTime, with a frame of 0.02 s.
        Assert.Equal(2.08f, CyveviaUtils.LowPassFloat(10f, 2f, 0.5f), 5);
    }
}
