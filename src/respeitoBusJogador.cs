/*
 * Shows objBloqueios while a collider tagged Player is inside this object's trigger and hides it
 * again when that collider leaves; any exception thrown is caught and ignored.
 */
using UnityEngine;

public class respeitoBusJogador : MonoBehaviour
{
    public GameObject objBloqueios;
    private void OnTriggerEnter(Collider c)
    {
        try
        {
            if (c.CompareTag("Player"))
            {
                objBloqueios.SetActive(true);
            }
        }
        catch
        {
            //do nothing
        }

    }

    private void OnTriggerExit(Collider c)
    {
        try
        {
            if (c.CompareTag("Player"))
            {
                objBloqueios.SetActive(false);
            }
        }
        catch
        {
            //do nothing
        }
    }   
}
