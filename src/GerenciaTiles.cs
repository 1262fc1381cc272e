using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Carrega e descarrega as cenas dos tiles do mapa contínuo. A presença dele marca o mapa como
/// contínuo. Cada filho deste objeto tem o nome da cena de um tile e fica no centro dele.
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

    /// <summary>
    /// O tile carrega com a câmera até essa distância do centro dele e descarrega além dela.
    /// </summary>
    public float distanciaPraCarregar = 500f;

    private readonly List<string> cenasEmAndamento = new List<string>();

    private void Awake()
    {
        // Os estáticos sobram da carga anterior do mapa
        contadorCenasCarregando = 0;
        listaDeCenas.Clear();
    }

    private void Update()
    {
        Vector3 posCamera = MEPCONTROL.transformCamera.position;
        foreach (Transform tile in transform)
        {
            if (cenasEmAndamento.Contains(tile.name)) continue;
            bool perto = Vector3.Distance(tile.position, posCamera) <= distanciaPraCarregar;
            if (perto != listaDeCenas.Contains(tile.name)) StartCoroutine(CarregaOuDescarrega(tile.name, perto));
        }
    }

    private IEnumerator CarregaOuDescarrega(string cena, bool carregar)
    {
        cenasEmAndamento.Add(cena);
        contadorCenasCarregando++;
        if (carregar) yield return SceneManager.LoadSceneAsync(cena, LoadSceneMode.Additive);
        else yield return SceneManager.UnloadSceneAsync(cena);

        if (carregar)
        {
            listaDeCenas.Add(cena);
            // As lâmpadas do mapa contínuo chegam com os tiles
            MEPCONTROL.AtualizaLuzesDaRua();
        }
        else listaDeCenas.Remove(cena);
        contadorCenasCarregando--;
        cenasEmAndamento.Remove(cena);
    }
}
