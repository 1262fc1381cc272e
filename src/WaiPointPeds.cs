using UnityEngine;

/// <summary>
/// Sidewalk waypoint that spawns pedestrians and cyclists on a timer and links path ends to
/// overlapping path starts.
/// </summary>
public class WaiPointPeds : MonoBehaviour
{
    #region VARIABLES

    public bool isSpawner, isCustomSpawner, disallowAutoSpawner;

    public int intervaloPraSpawn = 5;

    private float chanceDePular = 20;

    /// <summary>
    /// Waypoint principal
    /// </summary>
    [HideInInspector] public Transform nextWayPoint;    
    /// <summary>
    /// Caminho alternativo.
    /// </summary>
    [HideInInspector] public Transform altWayPoint;
    /// <summary>
    /// Se é final ele procura um inicial.
    /// </summary>
    public bool ehFinal;
    /// <summary>
    /// Verifica se é um inicial.
    /// </summary>
    public bool ehInicio;
    /// <summary>
    /// Referencia do script do path sobreposto.
    /// </summary>
    private WaiPointPeds scriptDoPathSobreposto;

    #endregion

    public void SpawnAgora()
    {
        try
        {
            float distanciaDoPlayer = Vector3.Distance(this.transform.position, MEPCONTROL.transformCamera.position);
            if (distanciaDoPlayer < MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawnPED && distanciaDoPlayer > MEPAI_Traffic_System_Controller.minDistanciaDoPlayerPraSpawnPED)
            {
                SpawnPedsAgora();
            }
        }
        catch {
        }

    }
    private void SpawnPedsAgora()
    {
        // chanceDePular is a percent; spawners pick 10 to 60 in Awake, and with 20 one spawn tick
        // in five is skipped.
        bool pulaPraSpawn = UnityEngine.Random.Range(0, 100) < chanceDePular;

        if (!pulaPraSpawn)
        {
            //E se alem disso spawnar um ciclista ?
            bool podeASerCiclista = true; 

            if (podeASerCiclista)
            {
                // Range(0,100) gives 0 to 99, so a value of 15 or less makes about 16 percent of
                // spawns cyclists.
                if (UnityEngine.Random.Range(0, 100) <= 15)
                {                
                    // nextWayPoint is passed by ref, so the controller can change this waypoint's
                    // link.
                    MEPAI_Traffic_System_Controller.CYVEVIASpawnCiclistaAgora(this.transform.position, this.transform.rotation, ref nextWayPoint);                    
                }
                else
                {                    
                    MEPAI_Traffic_System_Controller.CYVEVIASpawnPedAgora(this.transform.position, this.transform.rotation, ref nextWayPoint);                    
                }
            }
            else
            {
                
                MEPAI_Traffic_System_Controller.CYVEVIASpawnPedAgora(this.transform.position, this.transform.rotation, ref nextWayPoint);                
            }            
        }
    }

    /// <summary>
    /// Assume o valor do wp atual ao final se encontrando no meio da multidão.
    /// </summary>
    private void ChecaPraAssumirNextWaypoint()
    {
        //Só pra gente poder ter uma linha de partida multipla que evita a necessidade de grid enorme.
        if (ehFinal && !nextWayPoint)
        {
            Collider[] results = Physics.OverlapSphere(this.transform.position, 1);
            for (int i = 0; i < results.Length; i++)
            {
                if (!nextWayPoint)
                {
                    try
                    {
                        nextWayPoint = results[i].GetComponent<WaiPointPeds>().nextWayPoint;
                    }
                    catch
                    {
                        nextWayPoint = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Faz esse wp ser o outrowp nextwaypoint
    /// </summary>
    private void ChecaPraAssumirNextWaypointDoOutro()
    {
        if (ehInicio && nextWayPoint)
        {
            Collider[] results = Physics.OverlapSphere(this.transform.position, 1);
            for (int i = 0; i < results.Length; i++)
            {
                try
                {
                    WaiPointPeds scriptDoPathSobreposto = results[i].GetComponent<WaiPointPeds>();

                    if (!scriptDoPathSobreposto.nextWayPoint && scriptDoPathSobreposto.ehFinal)
                    {
                        // Hands the overlapping end this start's next point, so peds go straight
                        // past the shared spot.
                        scriptDoPathSobreposto.nextWayPoint = nextWayPoint;
                    }
                }
                catch
                {
                }
            }
        }

    }

    /// <summary>
    /// Cria um collider que será editado e ajustado.
    /// </summary>
    private void CriaColliders()
    {
        SphereCollider myGoSphericalCollider = this.gameObject.AddComponent<SphereCollider>();
        myGoSphericalCollider.radius = 1.5f; //Ou qualquer valor sacou.

        //Aplica que ele será um trigger.
        myGoSphericalCollider.isTrigger = true;
    }

    private void Awake()
    {
        #region INICIO E FIM
        if (ehFinal || ehInicio)
        {
            CriaColliders();
        }
        #endregion

        if (isSpawner)
        {
            // Only spawners get a random skip chance; others keep the default 20, which only
            // matters if they spawn.
            chanceDePular = UnityEngine.Random.Range(10f, 60f);
            // Random int range excludes the max, so a base of 5 gives 4 to 8 seconds before the
            // global factor.
            intervaloPraSpawn = UnityEngine.Random.Range(intervaloPraSpawn - 1, intervaloPraSpawn + 4);
        }
    }

    private void Start()
    {
        if (!disallowAutoSpawner)
        {
            try
            {
                if (isSpawner && nextWayPoint)
                {
                    this.transform.LookAt(nextWayPoint);

                    float distanciaDoPlayer = Vector3.Distance(this.transform.position, MEPCONTROL.transformCamera.position);
                    if (distanciaDoPlayer < MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawn)
                    {
                        SpawnPedsAgora();
                    }
                    // The cast to int truncates, so a factor that brings the interval below 1
                    // gives 0, and InvokeRepeating rejects a zero repeat rate.
                    intervaloPraSpawn = (int)(MEPAI_Traffic_System_Controller.intervaloPraSpawnFator * intervaloPraSpawn);
                    // The first timed spawn waits one interval; the possible spawn just above covers
                    // the start.
                    InvokeRepeating("SpawnAgora", intervaloPraSpawn, intervaloPraSpawn);

                }
            }
            catch
            {
            }
        }

    }

    void TentaCompletarAutoWaypoints()
    {
        ChecaPraAssumirNextWaypoint();
        ChecaPraAssumirNextWaypointDoOutro();
    }

    private void OnEnable()
    {
        #region INICIO E FIM
        if (ehInicio || ehFinal)
        {
            // Set in OnEnable, which runs before Start, so path ends and starts never auto spawn
            // peds.
            disallowAutoSpawner = true;

            Invoke("TentaCompletarAutoWaypoints", 3);
        }
        #endregion
    }

    #region TOUMG DE CORES NO EDITOR
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawCube(this.transform.position, new Vector3(1.3f, 1.3f, 1.3f));

        Gizmos.DrawWireSphere(this.transform.position, 1.5f);
    }
    #endregion
}
