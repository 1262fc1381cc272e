/*
 * On wake, copies one shared invertedRotation flag onto every listed wheel collider.
 */
using UnityEngine;

public class CyveviaVPPInvertWheelRotation : MonoBehaviour
{
    public VPWheelCollider[] wheelColliders;
    public bool invertRotation = true;
    
    void Awake()
    {
        foreach (var wheelCollider in wheelColliders)
        {
            wheelCollider.invertedRotation = invertRotation;
        }
    }
}
