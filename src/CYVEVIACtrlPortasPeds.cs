using UnityEngine;

/// <summary>
/// Portas do ônibus.
/// </summary>
public class CYVEVIACtrlPortasPeds : MonoBehaviour
{
    /// <summary>
    /// Diz se alguma porta de saída está aberta.
    /// </summary>
    public bool TemPortaDeSaidaAberta()
    {
        return false;
    }
}
