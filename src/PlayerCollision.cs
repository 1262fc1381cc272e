/*
 * When the traffic controller's collisionsActivated flag is set and a collider tagged AIBus enters
 * this trigger, calls MakeTheCollision on that object's NovoAI_SegueWaypoint; a missing component
 * or a failing call is swallowed by the empty catch.
 */
using UnityEngine;
/// <summary>
/// Recebe o impacto de colisões pra ativar o buga.
/// </summary>
public class PlayerCollision : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        #region TRAFFIC NEW REVAMP AI
        if (MEPAI_Traffic_System_Controller.collisionsActivated)
        {
            #region CYVEVIA TRAFFIC CARROS

            if (other.CompareTag("AIBus"))
                {
                    try
                    {
                        NovoAI_SegueWaypoint scriptCarro = other.GetComponent<NovoAI_SegueWaypoint>();
                        scriptCarro.MakeTheCollision();
                    }
                    catch { }
                }
            #endregion
        }
        #endregion


    }
}
