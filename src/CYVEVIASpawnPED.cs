/*
 * Pedestrian spawn point that uses the controller's pedestrian distance limits. Each timer tick,
 * starting immediately, may spawn a cyclist or a pedestrian. A per-point skip chance, rolled once
 * in Awake, suppresses some of those ticks.
 */
using UnityEngine;

public class CYVEVIASpawnPED : MonoBehaviour
{
    public Transform proximoPathProAI;
    public int intervaloPraSpawn = 5;
    private float chanceDePular = 20;

    public void SpawnAgora()
    {
        try
        {
            float distanciaDoPlayerEIsso = Vector3.Distance(transform.position, MEPCONTROL.transformCamera.position);
            if (distanciaDoPlayerEIsso < MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawnPED && distanciaDoPlayerEIsso > MEPAI_Traffic_System_Controller.minDistanciaDoPlayerPraSpawnPED)
            {
                SpawnPedsAgora();
            }
        }
        catch { }
    }

    void SpawnPedsAgora()
    {
        // Range(0,100) yields 0 to 99, so with chanceDePular 35.2 the values 0 to 35 skip, a 36
        // percent chance.
        var pula = UnityEngine.Random.Range(0, 100) < chanceDePular;
        if (pula == false)
        {
            // Cyclists come only when enabled; values 0 to 15 out of 0 to 99 give a 16 percent
            // share.
            if (MEPAI_Traffic_System_Controller.usarCiclistas && UnityEngine.Random.Range(0,100) <= 15) {
                // proximoPathProAI is passed by ref, so the controller call can reassign this
                // point's field.
                MEPAI_Traffic_System_Controller.CYVEVIASpawnCiclistaAgora(transform.position, transform.rotation, ref proximoPathProAI);
            }
            else {
                MEPAI_Traffic_System_Controller.CYVEVIASpawnPedAgora(transform.position, transform.rotation, ref proximoPathProAI);
            }
            
        }
        
        }

    void Awake()
    {
        if (MEPAI_Traffic_System_Controller.maxPeds == 0)
        {
            Destroy(gameObject);
            return;
        }

        // The float Range includes both ends, so each point skips between 10 and 60 percent of its
        // ticks.
        chanceDePular = Random.Range(10f, 60f);

        intervaloPraSpawn = UnityEngine.Random.Range(intervaloPraSpawn - 1, intervaloPraSpawn + 4); //Gera um intervalo aleatorio

        try
        {
            Destroy(GetComponent<Renderer>());
        }
        catch { }
    }

    void Start()
    {
        intervaloPraSpawn = (int)(MEPAI_Traffic_System_Controller.intervaloPraSpawnFator * intervaloPraSpawn);
        InvokeRepeating("SpawnAgora", 0, intervaloPraSpawn);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawCube(transform.position, new Vector3(2, 2, 2));
    }
}
