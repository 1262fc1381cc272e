using UnityEngine;

/// <summary>
/// Voz do cobrador.
/// </summary>
public class cobradorFala : MonoBehaviour
{
}
