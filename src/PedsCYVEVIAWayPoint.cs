using System.Collections;
using UnityEngine;

/// <summary>
/// A ped waypoint that hands peds their next target when they enter its trigger, and can join a
/// path end to an overlapping path.
/// </summary>
public class PedsCYVEVIAWayPoint : MonoBehaviour
{
    #region VARIABLES

    /// <summary>
    /// Waypoint principal
    /// </summary>
    [HideInInspector] public Transform nextWayPoint;
    /// <summary>
    /// Referencia de script do ai ped de passeio.
    /// </summary>
    private PedsCYVEVIASegueWayPointSoPedestre scriptDoAI;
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
    private PedsCYVEVIAWayPoint scriptDoPathSobreposto;
    #endregion
                
    /// <summary>
    /// Assume o valor do wp atual ao final se encontrando no meio da multidão.
    /// </summary>
    private void ChecaPraAssumirNextWaypoint()
    {
        //Só pra gente poder ter uma linha de partida multipla que evita a necessidade de grid enorme.
        if (ehFinal && !nextWayPoint)
        {
            Collider[] results = Physics.OverlapSphere(this.transform.position, 0.3f);
            for (int i = 0; i < results.Length; i++)
            {
                if (!nextWayPoint)
                {
                    try
                    {
                        // Takes the next point of the first overlapping waypoint that has one;
                        // colliders without this script throw and are skipped.
                        nextWayPoint = results[i].GetComponent<PedsCYVEVIAWayPoint>().nextWayPoint;
                    }
                    catch
                    {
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
        if (ehInicio)
        {
            Collider[] results = Physics.OverlapSphere(this.transform.position, 0.3f);
            for (int i = 0; i < results.Length; i++)
            {
                // Unlike the other loop this is not in try, so an overlapping collider without
                // this script throws and ends the loop.
                PedsCYVEVIAWayPoint scriptDoPathSobreposto = results[i].GetComponent<PedsCYVEVIAWayPoint>();

                if (!scriptDoPathSobreposto.nextWayPoint && scriptDoPathSobreposto.ehFinal)
                {
                    scriptDoPathSobreposto.nextWayPoint = this.transform;
                }
            }
        }        
    }


    private void Start()
    {
        ChecaPraAssumirNextWaypoint();
    }
    IEnumerator ChecaPathsTemporariamente()
    {
        ChecaPraAssumirNextWaypoint();
        // The wait comes after the only check, so the coroutine runs the link check just once.
        yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 20f));
    }
    private void Awake()
    {
        // Destroys the waypoint when the ped limit is 0, so no ped paths exist in that setup.
        if (MEPAI_Traffic_System_Controller.maxPeds == 0)
        {
            Destroy(this.gameObject);
            return;
        }        
    }
    #region TOUMG DE CORES NO EDITOR
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawCube(this.transform.position, new Vector3(1.3f, 1.3f, 1.3f));
    }
    #endregion
    #region CHECA TAGS E TIPOS
    private void OnTriggerEnter(Collider pedQueEntrou)
    { 
        // Start points do not redirect peds, so a ped spawned on one keeps the target it was
        // given.
        if (!ehInicio)
        {
            #region CYVEVIA PEDS
            if (pedQueEntrou.CompareTag("CYVEVIAPeds"))
            {
                scriptDoAI = pedQueEntrou.GetComponent<PedsCYVEVIASegueWayPointSoPedestre>();

                if (nextWayPoint)
                {
                    // Only redirects a ped with no target or one heading to this very point, so
                    // peds passing through on other paths are left alone.
                    if (!scriptDoAI.waypoint || scriptDoAI.waypoint.transform == this.transform)
                    {
                        bool aplicaAltPoint = false;

                        if (altWayPoint)
                        {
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
                    }
                }
                else
                {
                    // Entering a waypoint with no next point means the path ended here, so the ped
                    // goes back to the pool.
                    MEPAI_Traffic_System_Controller.RemovePed(pedQueEntrou.gameObject);
                }
            }
            #endregion
        }   
    }    
    #endregion
}
