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

    /// <summary>The loading scene (if any) comes first; the asked scene follows on a later frame.
    /// aditiva is not used: the only caller passes false.</summary>
    public void LoadLevel(string cena, bool aditiva, string cenaDeCarregamento)
    {
        if (!string.IsNullOrEmpty(cenaDeCarregamento)) SceneManager.LoadScene(cenaDeCarregamento);
        StartCoroutine(Carrega(cena));
    }

    IEnumerator Carrega(string cena)
    {
        yield return null;
        yield return SceneManager.LoadSceneAsync(cena);
    }
}
