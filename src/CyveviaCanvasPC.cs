using UnityEngine;

/// <summary>
/// Canvas do PC; guarda se o console está aberto.
/// </summary>
public class CyveviaCanvasPC : MonoBehaviour
{
    public static bool consoleAtivo;
}
