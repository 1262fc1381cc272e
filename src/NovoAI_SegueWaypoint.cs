using UnityEngine;

/// <summary>
/// AI de cada veículo do tráfego: segue os waypoints da rua.
/// </summary>
public class NovoAI_SegueWaypoint : MonoBehaviour
{
    /// <summary>
    /// Waypoint atual.
    /// </summary>
    public Transform waypoint;
    /// <summary>
    /// Pede pra ler pisca e multiplicador do waypoint novo.
    /// </summary>
    [HideInInspector] public bool checaNovosParametrosWaypointAgora;
    /// <summary>
    /// Velocidade atual (os vagões do trem seguem essa).
    /// </summary>
    public float currentSpeed;

    /// <summary>
    /// O ônibus do jogador bateu neste veículo.
    /// </summary>
    public void MakeTheCollision()
    {
    }
}
