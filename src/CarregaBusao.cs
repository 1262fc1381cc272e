using System.Collections;
using UnityEngine;

/// <summary>
/// Carrega um ônibus de mod a partir do modmepbus.ini da pasta do mod.
/// </summary>
public class CarregaBusao : MonoBehaviour
{
    public IEnumerator CarregaBusaoAgora(string caminhoDoArquivoInicial, string caminho, Transform entryPoint)
    {
        yield break;
    }
}
