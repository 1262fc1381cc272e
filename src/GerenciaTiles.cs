using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carrega e descarrega as cenas dos tiles do mapa contínuo. A presença dele marca o mapa como
/// contínuo.
/// </summary>
public class GerenciaTiles : MonoBehaviour
{
    /// <summary>
    /// Cenas carregando ou descarregando agora.
    /// </summary>
    public static int contadorCenasCarregando;
    /// <summary>
    /// Nomes das cenas de tiles carregadas.
    /// </summary>
    public static List<string> listaDeCenas = new List<string>();
}
