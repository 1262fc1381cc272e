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
    /// <summary>Onde cada centro estava quando o mapa começou; a origem flutuante move os centros com o mundo.</summary>
    private readonly Dictionary<string, Vector3> centrosNoInicio = new Dictionary<string, Vector3>();

    private void Awake()
    {
        // Os estáticos sobram da carga anterior do mapa
        contadorCenasCarregando = 0;
        listaDeCenas.Clear();
        foreach (Transform tile in transform) centrosNoInicio[tile.name] = tile.position;
    }

    private void OnDestroy()
    {
        // As cargas em andamento morrem com o mapa
        contadorCenasCarregando -= cenasEmAndamento.Count;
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
            // O tile chega onde foi feito: vai até onde o centro dele está agora
            Vector3 movida = transform.Find(cena).position - centrosNoInicio[cena];
            foreach (GameObject raiz in SceneManager.GetSceneByName(cena).GetRootGameObjects()) raiz.transform.position += movida;
            // As lâmpadas do mapa contínuo chegam com os tiles
            MEPCONTROL.AtualizaLuzesDaRua();
        }
        else listaDeCenas.Remove(cena);
        contadorCenasCarregando--;
        cenasEmAndamento.Remove(cena);
    }
}
