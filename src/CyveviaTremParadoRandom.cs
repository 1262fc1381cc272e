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
            // Integer Random.Range excludes the max, so the roll is 0 to 100 inclusive.
            objPraAtivar.SetActive(Random.Range(0, 101) <= chanceDeAparecerEm100);
        }
        catch
        {
        }
    }
}
