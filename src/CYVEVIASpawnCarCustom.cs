/*
 * Bus spawn point that works like the car one but uses a longer interval and the bus limit. Its
 * first spawn happens in Awake, checked against the maximum distance alone. Later timer ticks
 * start after 5 seconds and spawn only between the minimum and maximum distances.
 */
using UnityEngine;

public class CYVEVIASpawnCarCustom : MonoBehaviour
{
    public Transform proximoPathProAI;
    int intervaloPraSpawn = 20;

    public void SpawnAgora()
    {
        try
        {
            float distanciaDoPlayerEIsso = Vector3.Distance(transform.position, MEPCONTROL.transformCamera.position);

            if (distanciaDoPlayerEIsso < MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawn && distanciaDoPlayerEIsso > MEPAI_Traffic_System_Controller.minDistanciaDoPlayerPraSpawn)
            {
                SpawnCarrosAgora();
            }
        }
        catch { }
    }

    void Awake()
    {
        // The default 20 becomes 15 to 24, since the int max is exclusive; this runs before the
        // limit check.
        intervaloPraSpawn = UnityEngine.Random.Range(intervaloPraSpawn -5, intervaloPraSpawn + 5); //Gera um intervalo aleatorio

        if (MEPAI_Traffic_System_Controller.maxBuses == 0)
        {
            Destroy(gameObject);
            return;
        }

        try
        {
            Destroy(GetComponent<Renderer>());
        }
        catch { }


        // This first spawn skips the minimum-distance check that the timer uses.
        float distanciaDoPlayerEIsso = Vector3.Distance(transform.position, MEPCONTROL.transformCamera.position);
        if (distanciaDoPlayerEIsso < MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawn)
        {
            SpawnCarrosAgora();
        }

    }

    void SpawnCarrosAgora()
    {
        Vector3 posicaoQueVaiSpawnar = transform.position;

        if (MEPAI_Traffic_System_Controller.useRealisticMovement)
        {
            // Buses are lifted 1 unit, half the lift used for cars.
            posicaoQueVaiSpawnar = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
        }

        MEPAI_Traffic_System_Controller.CYVEVIASpawnBusaoAgora(posicaoQueVaiSpawnar,transform.rotation,proximoPathProAI, "TESTE");
    }

    void Start()
    {
        // Scaled and truncated to int, e.g. factor 0.5 on 21 gives 10 seconds.
        intervaloPraSpawn = (int)(MEPAI_Traffic_System_Controller.intervaloPraSpawnFator * intervaloPraSpawn);

        InvokeRepeating("SpawnAgora", 5, intervaloPraSpawn);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawCube(transform.position, new Vector3(2, 2, 2));
    }
}
