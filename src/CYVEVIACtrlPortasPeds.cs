using UnityEngine;

/// <summary>
/// Portas do ônibus: F5 a F8 (ou / * - do teclado numérico) abrem e fecham a primeira, a
/// segunda, a terceira e a quarta porta.
/// </summary>
public class CYVEVIACtrlPortasPeds : MonoBehaviour
{
    /// <summary>Da frente para trás; aberta, a porta gira anguloPortaAberta no eixo Y local.</summary>
    public Transform[] portas = new Transform[0];
    /// <summary>As primeiras portas são de entrada; as seguintes, de saída.</summary>
    public int qtdePortasDeEntrada = 1;
    public float anguloPortaAberta = 90f;
    public bool[] portaAberta = new bool[0];

    void Awake()
    {
        portaAberta = new bool[portas.Length];
    }

    void Update()
    {
        for (int i = 0; i < portas.Length; i++)
        {
            if (Input.GetKeyDown(KeyCode.F5 + i) || (i < 3 && Input.GetKeyDown(KeyCode.KeypadDivide + i)))
            {
                AbreFechaPorta(i);
            }
        }
    }

    /// <summary>Abre a porta fechada ou fecha a aberta. Uma porta de saída que abre atende o pedido
    /// de parada, e a campainha pode tocar de novo.</summary>
    public void AbreFechaPorta(int porta)
    {
        portaAberta[porta] = !portaAberta[porta];
        portas[porta].localEulerAngles = new Vector3(0, portaAberta[porta] ? anguloPortaAberta : 0, 0);
        var bus = GetComponent<CYVEVIAControlesBus>();
        if (portaAberta[porta] && porta >= qtdePortasDeEntrada && bus) bus.jaTocouCampainha = false;
    }

    /// <summary>
    /// Diz se alguma porta de saída está aberta.
    /// </summary>
    public bool TemPortaDeSaidaAberta()
    {
        for (int i = qtdePortasDeEntrada; i < portaAberta.Length; i++)
        {
            if (portaAberta[i]) return true;
        }
        return false;
    }
}
