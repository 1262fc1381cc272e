using UnityEngine;

/// <summary>
/// Controles na tela e a pausa.
/// </summary>
public class CyveviaMobileControls : MonoBehaviour
{
    public static bool taPausado;
    /// <summary>Botões na tela de ligar e desligar o motor.</summary>
    public GameObject btLigarMotor, btDesligarMotor;

    private void Update()
    {
        // Esc pausa e volta: o tempo para e volta junto
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            taPausado = !taPausado;
            Time.timeScale = taPausado ? 0f : 1f;
        }
    }

    /// <summary>
    /// Esconde os botões de ligar e desligar o motor.
    /// </summary>
    public void DesativaBotoesLigaDesligaMotor()
    {
        try { btLigarMotor.SetActive(false); } catch { }
        try { btDesligarMotor.SetActive(false); } catch { }
    }
}
