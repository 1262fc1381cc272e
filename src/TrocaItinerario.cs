using UnityEngine;
using Leguar.DotMatrix;

/// <summary>
/// Letreiros de itinerário do ônibus.
/// </summary>
public class TrocaItinerario : MonoBehaviour
{
    public DotMatrix[] letreiros = new DotMatrix[0];
    /// <summary>O que os letreiros acesos mostram.</summary>
    public string itinerario = "";

    /// <summary>
    /// Acende ou apaga os letreiros.
    /// </summary>
    public void LigaDesligaLetreiros(bool ehPraLigar)
    {
        foreach (DotMatrix letreiro in letreiros)
        {
            try { letreiro.GetController().AddCommand(new TextCommand(ehPraLigar ? itinerario : "")); } catch { }
        }
    }
}
