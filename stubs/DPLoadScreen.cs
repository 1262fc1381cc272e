// Stand-in for the DPLoadScreen loading-screen package, which cannot be had here. Written from this
// project's caller: LoadLevel shows the loading scene, then loads the asked scene through
// SceneManager. Instance exists even when no scene holds one.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DPLoadScreen : MonoBehaviour
{
    static DPLoadScreen instancia;

    public static DPLoadScreen Instance
    {
        get
        {
            if (instancia == null)
            {
                var go = new GameObject("DPLoadScreen");
                DontDestroyOnLoad(go);
                instancia = go.AddComponent<DPLoadScreen>();
            }
            return instancia;
        }
    }

    void Awake()
    {
        if (instancia == null) instancia = this;
    }

    /// <summary>The loading scene (if any) comes first; the asked scene follows on a later frame,
    /// added to the loaded ones when aditiva is set.</summary>
    public void LoadLevel(string cena, bool aditiva, string cenaDeCarregamento)
    {
        if (!aditiva && !string.IsNullOrEmpty(cenaDeCarregamento)) SceneManager.LoadScene(cenaDeCarregamento);
        StartCoroutine(Carrega(cena, aditiva));
    }

    IEnumerator Carrega(string cena, bool aditiva)
    {
        yield return null;
        yield return SceneManager.LoadSceneAsync(cena, aditiva ? LoadSceneMode.Additive : LoadSceneMode.Single);
    }
}
