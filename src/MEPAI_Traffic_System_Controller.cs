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

    public static void CYVEVIASpawnCarroAgora(Vector3 posicao, Quaternion rotacao, Transform proximo)
    {
    }

    public static void CYVEVIASpawnBusaoAgora(Vector3 posicao, Quaternion rotacao, Transform proximo, string linha)
    {
    }

    public static void CYVEVIASpawnPedAgora(Vector3 posicao, Quaternion rotacao, ref Transform proximo)
    {
    }

    public static void CYVEVIASpawnCiclistaAgora(Vector3 posicao, Quaternion rotacao, ref Transform proximo)
    {
    }

    public static void RemoveCar(GameObject carro)
    {
    }

    public static void RemovePed(GameObject ped)
    {
    }

    public static void RemoveCiclista(GameObject ciclista)
    {
    }

    public static void MatarTodosCarros()
    {
    }
}
