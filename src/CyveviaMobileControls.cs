using UnityEngine;

/// <summary>
/// Controles na tela e a pausa.
/// </summary>
public class CyveviaMobileControls : MonoBehaviour
{
    public static bool taPausado;

    /// <summary>
    /// Esconde os botões de ligar e desligar o motor.
    /// </summary>
    public void DesativaBotoesLigaDesligaMotor()
    {
    }
}
