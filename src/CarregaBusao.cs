using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Carrega um ônibus de mod a partir do modmepbus.ini da pasta do mod. O ini tem linhas
/// chave=valor: bundle (o arquivo do asset bundle na pasta do mod) e prefab (o nome do prefab do
/// ônibus dentro dele).
/// </summary>
public class CarregaBusao : MonoBehaviour
{
    public IEnumerator CarregaBusaoAgora(string caminhoDoArquivoInicial, string caminho, Transform entryPoint)
    {
        if (!File.Exists(caminhoDoArquivoInicial))
        {
            Debug.LogError("Mod não encontrado: " + caminhoDoArquivoInicial);
            yield break;
        }

        var ini = new Dictionary<string, string>();
        foreach (string linha in File.ReadAllLines(caminhoDoArquivoInicial))
        {
            int i = linha.IndexOf('=');
            if (i > 0) ini[linha.Substring(0, i).Trim()] = linha.Substring(i + 1).Trim();
        }
        if (!ini.TryGetValue("bundle", out string arquivo) || !ini.TryGetValue("prefab", out string nomeDoPrefab))
        {
            Debug.LogError("Faltam bundle= ou prefab= em " + caminhoDoArquivoInicial);
            yield break;
        }

        AssetBundle pacote = AssetBundle.LoadFromFile(caminho + arquivo);
        GameObject prefab = pacote ? pacote.LoadAsset<GameObject>(nomeDoPrefab) : null;
        if (prefab == null)
        {
            Debug.LogError("Ônibus " + nomeDoPrefab + " não achado em " + caminho + arquivo);
            yield break;
        }

        // O Start do ônibus roda no próximo frame e já lê o ehMod
        GameObject onibus = Instantiate(prefab, entryPoint.position, entryPoint.rotation);
        onibus.GetComponent<CYVEVIAControlesBus>().ehMod = true;
        pacote.Unload(false);
    }
}
