/*
 * Car spawn point that asks the traffic controller for cars. It may spawn once in Start when the
 * camera is within the maximum spawn distance, then retries on a repeating timer. Each retry
 * spawns only while the camera is between the minimum and maximum distances. The interval is
 * randomized per point and scaled by the controller's factor, and the point deletes itself when
 * the car limit is zero.
 */
using UnityEngine;

public class CYVEVIASpawnCar : MonoBehaviour
    {
        public Transform proximoPathProAI;
        public int intervaloPraSpawn = 5;

        public void SpawnAgora()
        {
            try
            {
                // Any exception here is discarded, so that tick simply spawns nothing.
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
        // The int Random.Range excludes its max, so the default 5 becomes 4 to 8.
        intervaloPraSpawn = UnityEngine.Random.Range(intervaloPraSpawn-1, intervaloPraSpawn+4); //Gera um intervalo aleatorio

        if (MEPAI_Traffic_System_Controller.maxCars == 0)
        {
            Destroy(gameObject);
            return;
        }

        try
        {
            Destroy(GetComponent<Renderer>());
        }
        catch { }
    }

        void SpawnCarrosAgora()
        {
            Vector3 posicaoQueVaiSpawnar = transform.position;

        if (MEPAI_Traffic_System_Controller.useRealisticMovement)
        {
            // With realistic movement the car appears 2 units above the point.
            posicaoQueVaiSpawnar = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
        }

            MEPAI_Traffic_System_Controller.CYVEVIASpawnCarroAgora(posicaoQueVaiSpawnar,transform.rotation,proximoPathProAI);
        }

        void Start()
        {

            float distanciaDoPlayerEIsso = Vector3.Distance(transform.position, MEPCONTROL.transformCamera.position);
            if (distanciaDoPlayerEIsso < MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawn) {
                SpawnCarrosAgora();
            }

            // The scaled value is truncated to int: factor 1.5 on 7 gives 10.
            intervaloPraSpawn = (int)(MEPAI_Traffic_System_Controller.intervaloPraSpawnFator * intervaloPraSpawn);

            InvokeRepeating("SpawnAgora", 5, intervaloPraSpawn);
        }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawCube(transform.position, new Vector3(2, 2, 2));
    }
}
