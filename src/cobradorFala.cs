using UnityEngine;

/// <summary>
/// Voz do cobrador.
/// </summary>
public class cobradorFala : MonoBehaviour
{
    public AudioSource somDesceuTodoMundo;

    /// <summary>O cobrador avisa o motorista que todos desceram.</summary>
    public void AvisaQueDesceuTodoMundo()
    {
        try { somDesceuTodoMundo.Play(); } catch { }
        Debug.Log("Cobrador: desceu todo mundo, pode ir!");
    }
}
