using UnityEngine;

/// <summary>
/// Vozes dos passageiros; o ônibus só verifica se existe uma na cena.
/// </summary>
public class VozesPassageiros : MonoBehaviour
{
}
