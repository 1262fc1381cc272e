using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns one copy of carrosPraSpawn when the game starts and once more from the coroutine started
/// in Start; the marker's own renderer is hidden in Awake.
/// </summary>
public class CYVEVIASpawnBusAUTOMATICO : MonoBehaviour
{
    public GameObject carrosPraSpawn;

    public void SpawnAgora()
    {
        Instantiate(carrosPraSpawn, transform.position, transform.rotation);
    }

    private void OnTriggerEnter(Collider carroQueEntrou)
    {
    }

    void Awake()
    {
        GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// Waits waitTime seconds, then spawns; the coroutine holds no loop, so it produces one
    /// spawn per start.
    /// </summary>
    IEnumerator SpawnAutomatico(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        SpawnAgora();
    }

    void Start()
    {
        SpawnAgora();

        StartCoroutine(SpawnAutomatico(3));
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawCube(transform.position, new Vector3(2, 2, 2));
    }


}
