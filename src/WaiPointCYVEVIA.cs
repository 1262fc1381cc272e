/*
 * Marks a point on a vehicle route that leads on through nextWayPoint, with altWayPoint as an
 * optional branch. Spawner nodes randomize their interval in Awake, then in Start face
 * nextWayPoint, spawn once if the camera is near enough, and repeat the spawn on a timer bounded
 * by a minimum and maximum camera distance. Start and end nodes get a trigger sphere in Awake and
 * give up auto spawning. Three seconds after each enable, they link to overlapping end and start
 * nodes so separate route pieces chain together.
 */
using UnityEngine;

public class WaiPointCYVEVIA : MonoBehaviour
{
    #region VARIABLES

    /// <summary>
    /// isSpawner and isCustomSpawner choose which of the two timers Start sets up;
    /// disallowAutoSpawner blocks both, and Awake forces it on for start and end nodes.
    /// </summary>
    public bool isSpawner, isCustomSpawner, disallowAutoSpawner;

    public int intervaloPraSpawn = 5;

    /// <summary>
    /// Radius of the OverlapSphere queries that look for neighbouring start and end nodes to link
    /// with.
    /// </summary>
    private float distanciaPraLigarUmNoOutro = 1;

    private int intervaloPraSpawnCustom = 20;

    /// <summary>
    /// Pisca direita ou esquerda
    /// </summary>
    public bool rightBlinker, leftBlinker;
    /// <summary>
    /// Waypoint principal
    /// </summary>
    [HideInInspector] public Transform nextWayPoint;
    /// <summary>
    /// Referencia de script do ai bus.
    /// </summary>
    private NovoAI_SegueWaypoint scriptDoAI;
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
    private WaiPointCYVEVIA scriptDoPathSobreposto;

    public bool aplicarMultiplicadorVelocidade;
    public float multiplicadorVelocidade = 1;

    #endregion

    public void SpawnAgoraCustom()
    {
        try
        {
            float distanciaDoPlayer = Vector3.Distance(this.transform.position, MEPCONTROL.transformCamera.position);
            // Both bounds are exclusive, so a node exactly at either distance does not spawn; any
            // exception is swallowed and the repeating timer keeps calling.
            if (distanciaDoPlayer < MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawn && distanciaDoPlayer > MEPAI_Traffic_System_Controller.minDistanciaDoPlayerPraSpawn)
            {
                SpawnCarrosAgoraCustom();
            }
        }
        catch { }

    }

    private void SpawnCarrosAgoraCustom()
    {
        Vector3 posSpawn = this.transform.position;
        // With realistic movement the bus appears one unit above the node; SpawnCarrosAgora raises
        // cars by two units.
        if (MEPAI_Traffic_System_Controller.useRealisticMovement)
        {
            posSpawn = new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z);
        }

        MEPAI_Traffic_System_Controller.CYVEVIASpawnBusaoAgora(posSpawn, this.transform.rotation, nextWayPoint, "TESTE");
    }

    public void SpawnAgora()
    {
        try
        {
            float distanciaDoPlayer = Vector3.Distance(this.transform.position, MEPCONTROL.transformCamera.position);
            if (distanciaDoPlayer < MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawn && distanciaDoPlayer > MEPAI_Traffic_System_Controller.minDistanciaDoPlayerPraSpawn)
            {
                SpawnCarrosAgora();
            }
        }
        catch { }

    }

    private void SpawnCarrosAgora()
    {
        Vector3 posSpawn = this.transform.position;
        if (MEPAI_Traffic_System_Controller.useRealisticMovement)
        {
            posSpawn = new Vector3(this.transform.position.x, this.transform.position.y + 2, this.transform.position.z);
        }

        MEPAI_Traffic_System_Controller.CYVEVIASpawnCarroAgora(posSpawn, this.transform.rotation, nextWayPoint);
    }

    /// <summary>
    /// Assume o valor do wp atual ao final se encontrando no meio da multidão.
    /// </summary>
    private void ChecaPraAssumirNextWaypoint()
    {
        //Só pra gente poder ter uma linha de partida multipla que evita a necessidade de grid enorme.
        if (ehFinal && !nextWayPoint)
        {
            // Only end nodes still lacking a next point search here. The first overlapping node
            // with a nextWayPoint lends it, and the inner check stops later results from
            // overwriting it; this node's own collider can appear in the results but contributes
            // null.
            Collider[] results = Physics.OverlapSphere(this.transform.position, distanciaPraLigarUmNoOutro);
            for (int i = 0; i < results.Length; i++)
            {
                if (!nextWayPoint)
                {
                    try
                    {
                        nextWayPoint = results[i].GetComponent<WaiPointCYVEVIA>().nextWayPoint;
                    }
                    catch
                    {
                        // A collider without this component throws here, and resetting to null
                        // lets the search go on to the next result.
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
        // A start node hands its own nextWayPoint, not itself, to each overlapping end node that
        // has none, so traffic reaching that end goes straight past the start node.
        if (ehInicio && nextWayPoint)
        {
            Collider[] results = Physics.OverlapSphere(this.transform.position, distanciaPraLigarUmNoOutro);
            for (int i = 0; i < results.Length; i++)
            {
                try
                {
                    WaiPointCYVEVIA scriptDoPathSobreposto = results[i].GetComponent<WaiPointCYVEVIA>();

                    if (!scriptDoPathSobreposto.nextWayPoint && scriptDoPathSobreposto.ehFinal)
                    {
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
        // Start and end nodes only join route pieces and never spawn; their 1.5 radius trigger is
        // what the overlap queries of neighbouring nodes find.
        if (ehFinal || ehInicio)
        {
            disallowAutoSpawner = true;
            CriaColliders();
        }
        #endregion

        if (isSpawner)
        {
            // Random.Range with ints excludes the maximum, so the default 5 becomes a value from 4
            // to 8, and the custom default 20 below becomes 15 to 24.
            intervaloPraSpawn = UnityEngine.Random.Range(intervaloPraSpawn - 1, intervaloPraSpawn + 4);
        }

        if (isCustomSpawner)
        {
            intervaloPraSpawnCustom = UnityEngine.Random.Range(intervaloPraSpawnCustom - 5, intervaloPraSpawnCustom + 5);
        }
    }

    private void Start()
    {
        if (!disallowAutoSpawner)
        {
            float distanciaDoPlayer = 9999;

            if (isSpawner || isCustomSpawner)
            {
                distanciaDoPlayer = Vector3.Distance(this.transform.position, MEPCONTROL.transformCamera.position);
            }

            try
            {
                if (isSpawner && nextWayPoint)
                {
                    this.transform.LookAt(nextWayPoint);

                    // This first spawn checks only the maximum distance, so unlike the timed
                    // SpawnAgora it can happen inside the minimum distance.
                    if (distanciaDoPlayer < MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawn)
                    {
                        SpawnCarrosAgora();
                    }
                    // The factor scales the interval and the cast truncates it: a factor of 1.5 on
                    // 7 gives 10.5, stored as 10 seconds. Timed spawns begin five seconds after
                    // Start.
                    intervaloPraSpawn = (int)(MEPAI_Traffic_System_Controller.intervaloPraSpawnFator * intervaloPraSpawn);
                    InvokeRepeating("SpawnAgora", 5, intervaloPraSpawn);

                }
            }
            catch { }

            try
            {
                if (isCustomSpawner && nextWayPoint)
                {
                    this.transform.LookAt(nextWayPoint);

                    if (distanciaDoPlayer < MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawn)
                    {
                        SpawnCarrosAgoraCustom();
                    }
                    intervaloPraSpawnCustom = (int)(MEPAI_Traffic_System_Controller.intervaloPraSpawnFator * intervaloPraSpawnCustom);
                    InvokeRepeating("SpawnAgoraCustom", 5, intervaloPraSpawnCustom);
                }
            }
            catch { }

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
            // The delay lets the other nodes loaded with this one run Awake and add their trigger
            // colliders before the overlap queries look for them.
            Invoke("TentaCompletarAutoWaypoints", 3);
        }
        #endregion
    }

    #region TOUMG DE CORES NO EDITOR
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawCube(this.transform.position, new Vector3(1.3f, 1.3f, 1.3f));

        // The wire sphere matches the 1.5 radius of the trigger added by CriaColliders.
        Gizmos.DrawWireSphere(this.transform.position, 1.5f);
    }
    #endregion

    #region CHECA TAGS E TIPOS
    /// <summary>
    /// At a non-start node that has a next point, a bus tagged AIBus whose waypoint is this node is
    /// sent on to nextWayPoint or altWayPoint and flagged to reread its waypoint parameters; at a
    /// node without a next point the car is removed.
    /// </summary>
    private void OnTriggerNaoEnterXXX(Collider carroQueEntrou)
    {
        try
        {
            if (!ehInicio)
            {
                if (carroQueEntrou.CompareTag("AIBus"))
                {
                    scriptDoAI = carroQueEntrou.GetComponent<NovoAI_SegueWaypoint>();

                    if (nextWayPoint)
                    {
                        if (scriptDoAI.waypoint.transform == this.transform || !scriptDoAI.waypoint)
                        {
                            bool aplicaAltPoint = false;

                            if (altWayPoint)
                            {
                                // Random.Range(0f, 15f) exceeds 10 about a third of the time, so
                                // roughly one bus in three takes the alternate branch.
                                aplicaAltPoint = 10f < UnityEngine.Random.Range(0f, 15f);
                            }


                            if (aplicaAltPoint)
                            {
                                scriptDoAI.waypoint = altWayPoint;
                            }
                            else
                            {
                                scriptDoAI.waypoint = nextWayPoint;
                            }
                            scriptDoAI.checaNovosParametrosWaypointAgora = true;
                        }
                    }
                    else
                    {
                        MEPAI_Traffic_System_Controller.RemoveCar(carroQueEntrou.gameObject);
                    }
                }
            }
        }
        catch
        {
        }
    }
    #endregion
}
