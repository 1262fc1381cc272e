using UnityEngine;

/// <summary>
/// Letreiros de itinerário do ônibus.
/// </summary>
public class TrocaItinerario : MonoBehaviour
{
    /// <summary>
    /// Acende ou apaga os letreiros.
    /// </summary>
    public void LigaDesligaLetreiros(bool ehPraLigar)
    {
    }
}
