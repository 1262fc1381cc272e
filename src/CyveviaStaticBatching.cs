/*
 * Combines this object's child meshes into static batches at start.
 */
using UnityEngine;

public class CyveviaStaticBatching : MonoBehaviour
{
    private void Start()
    {
        BatchaJa();
    }

    private void BatchaJa()
    {
        StaticBatchingUtility.Combine(gameObject);
    }
}
