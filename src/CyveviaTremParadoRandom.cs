/*
 * On wake, randomly shows or hides one object.
 */
using UnityEngine;

public class CyveviaTremParadoRandom : MonoBehaviour
{
    [Tooltip("O objeto que vai ser ativado depois de decidido pelo random")]
    public GameObject objPraAtivar;

    [Tooltip("a chance de aparecer, de 0 a 100")]
    public int chanceDeAparecerEm100 = 10;

    void Awake()
    {
        try
        {
            // Range(0, 100) yields 0–99, so a chance of 10 activates on 0–9 (10%); 0 never, 100
            // always.
            objPraAtivar.SetActive(Random.Range(0, 100) < chanceDeAparecerEm100);
        }
        catch
        {
        }
    }
}
