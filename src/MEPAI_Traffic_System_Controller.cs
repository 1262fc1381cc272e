using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controlador do tráfego: limites, distâncias de spawn e contagem de carros e pedestres. Os
/// membros são estáticos porque os spawners e as AIs leem direto da classe.
/// </summary>
public class MEPAI_Traffic_System_Controller : MonoBehaviour
{
    public static int maxCars = 30;
    public static int maxBuses = 10;
    public static int maxPeds = 30;
    public static int currentCars;
    public static int currentPeds;

    public static bool collisionsActivated = true;
    public static bool MEPAI_MelhorDetecaoDoPlayer = true;

    public static float minDistanciaDoPlayerPraSpawn = 60;
    public static float maxDistanciaDoPlayerPraSpawn = 250;
    public static float minDistanciaDoPlayerPraSpawnPED = 20;
    public static float maxDistanciaDoPlayerPraSpawnPED = 80;
    public static float distanciaMaximaPraAnimarAI = 120;
    public static float intervaloPraSpawnFator = 1;

    public static bool useRealisticMovement;
    public static bool usarCiclistas = true;

    public static string strInvokeDesativaAnimator = "DesativaAnimator";

    /// <summary>
    /// Prefabs do tráfego. Os de peds e ciclistas ficam desativados, pra o waypoint ser dado antes
    /// do OnEnable deles.
    /// </summary>
    public GameObject[] prefabsCarros, prefabsOnibus, prefabsPeds, prefabsCiclistas;

    private static MEPAI_Traffic_System_Controller instancia;
    /// <summary>
    /// Veículos contados em currentCars (os ônibus também ficam em onibus).
    /// </summary>
    private static List<GameObject> veiculos = new List<GameObject>(), onibus = new List<GameObject>();
    private static List<GameObject> poolPeds = new List<GameObject>(), poolCiclistas = new List<GameObject>();

    void Awake()
    {
        instancia = this;
        maxCars = PlayerPrefs.GetInt("maxCars", 30);
        maxBuses = PlayerPrefs.GetInt("maxBuses", 10);
        maxPeds = PlayerPrefs.GetInt("maxPeds", 30);
        currentCars = currentPeds = 0;
        veiculos.Clear(); onibus.Clear(); poolPeds.Clear(); poolCiclistas.Clear();
    }

    void Update()
    {
        if (CyveviaCanvasPC.consoleAtivo) return;
        int passo = MEPCONTROL.apertandoShift ? 100 : 1;
        if (Input.GetKeyDown(KeyCode.Alpha6)) maxCars += passo;
        if (Input.GetKeyDown(KeyCode.Alpha7)) maxCars = Mathf.Max(0, maxCars - passo);
        if (Input.GetKeyDown(KeyCode.F6)) maxPeds += passo;
        if (Input.GetKeyDown(KeyCode.F7)) maxPeds = Mathf.Max(0, maxPeds - passo);
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            MatarTodosCarros();
            if (MEPCONTROL.apertandoShift) maxCars = 0;
        }
        if (Input.GetKeyDown(KeyCode.Pause)) MEPAI_MelhorDetecaoDoPlayer = !MEPAI_MelhorDetecaoDoPlayer;
    }

    /// <summary>
    /// Um veículo aleatório da lista, contado, indo pro waypoint proximo.
    /// </summary>
    static GameObject SpawnaVeiculo(GameObject[] prefabs, Vector3 posicao, Quaternion rotacao, Transform proximo)
    {
        if (currentCars >= maxCars || prefabs == null || prefabs.Length == 0) return null;
        GameObject carro = Instantiate(prefabs[Random.Range(0, prefabs.Length)], posicao, rotacao);
        carro.GetComponent<NovoAI_SegueWaypoint>().waypoint = proximo;
        veiculos.Add(carro);
        currentCars++;
        return carro;
    }

    public static void CYVEVIASpawnCarroAgora(Vector3 posicao, Quaternion rotacao, Transform proximo)
    {
        if (instancia) SpawnaVeiculo(instancia.prefabsCarros, posicao, rotacao, proximo);
    }

    public static void CYVEVIASpawnBusaoAgora(Vector3 posicao, Quaternion rotacao, Transform proximo, string linha)
    {
        if (!instancia || onibus.Count >= maxBuses) return;
        GameObject bus = SpawnaVeiculo(instancia.prefabsOnibus, posicao, rotacao, proximo);
        if (!bus) return;
        bus.name = linha;
        onibus.Add(bus);
    }

    /// <summary>
    /// Pega um desativado do pool (ou cria um abaixo de maxPeds), já no lugar e desativado.
    /// </summary>
    static GameObject TiraDoPool(List<GameObject> pool, GameObject[] prefabs, Vector3 posicao, Quaternion rotacao)
    {
        if (currentPeds >= maxPeds) return null;
        GameObject ped = pool.Find(p => p && !p.activeSelf);
        if (!ped)
        {
            if (prefabs == null || prefabs.Length == 0) return null;
            ped = Instantiate(prefabs[Random.Range(0, prefabs.Length)]);
            pool.Add(ped);
        }
        ped.transform.position = posicao;
        ped.transform.rotation = rotacao;
        currentPeds++;
        return ped;
    }

    public static void CYVEVIASpawnPedAgora(Vector3 posicao, Quaternion rotacao, ref Transform proximo)
    {
        if (!instancia) return;
        GameObject ped = TiraDoPool(poolPeds, instancia.prefabsPeds, posicao, rotacao);
        if (!ped) return;
        ped.GetComponent<PedsCYVEVIASegueWayPointSoPedestre>().waypoint = proximo;
        ped.SetActive(true);
    }

    public static void CYVEVIASpawnCiclistaAgora(Vector3 posicao, Quaternion rotacao, ref Transform proximo)
    {
        if (!instancia) return;
        GameObject ciclista = TiraDoPool(poolCiclistas, instancia.prefabsCiclistas, posicao, rotacao);
        if (!ciclista) return;
        ciclista.GetComponent<PedsCYVEVIASegueWayPointCiclista>().waypoint = proximo;
        ciclista.SetActive(true);
    }

    /// <summary>
    /// Tira qualquer veículo (vagões também); só o que foi contado baixa a contagem.
    /// </summary>
    public static void RemoveCar(GameObject carro)
    {
        if (veiculos.Remove(carro)) currentCars--;
        onibus.Remove(carro);
        Destroy(carro);
    }

    static void DevolveProPool(List<GameObject> pool, GameObject ped)
    {
        if (ped.activeSelf && pool.Contains(ped)) currentPeds--;
        ped.SetActive(false);
    }

    public static void RemovePed(GameObject ped)
    {
        DevolveProPool(poolPeds, ped);
    }

    public static void RemoveCiclista(GameObject ciclista)
    {
        DevolveProPool(poolCiclistas, ciclista);
    }

    /// <summary>
    /// Tira todos os veículos da AI e devolve todos os peds e ciclistas pro pool.
    /// </summary>
    public static void MatarTodosCarros()
    {
        foreach (var ai in FindObjectsOfType<NovoAI_SegueWaypoint>()) RemoveCar(ai.gameObject);
        foreach (var vagao in FindObjectsOfType<CyveviaTremTrailer>()) RemoveCar(vagao.gameObject);
        foreach (var ped in poolPeds) if (ped) RemovePed(ped);
        foreach (var ciclista in poolCiclistas) if (ciclista) RemoveCiclista(ciclista);
    }
}
