using UnityEngine;

/// <summary>
/// AI de cada veículo do tráfego: segue os waypoints da rua, para antes de obstáculos e acende as
/// luzes que o waypoint e a hora pedem.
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
    [HideInInspector] public bool checaNovosParametrosWaypointAgora = true;
    /// <summary>
    /// Velocidade atual (os vagões do trem seguem essa).
    /// </summary>
    public float currentSpeed;

    /// <summary>
    /// Velocidade máxima (m/s), aceleração e freada (m/s por segundo).
    /// </summary>
    public float topSpeed = 12f, aceleracao = 4f, freada = 10f;
    /// <summary>
    /// Até onde olha na frente pra frear; meio comprimento e meia largura do veículo.
    /// </summary>
    public float distanciaPraParar = 10f, meioComprimento = 2.5f, meiaLargura = 1f;
    public Transform[] Wheels = { };
    public AudioClip somParado, somAndando;

    [Header("LUZES DO CARRO")]
    public bool ativaLuzFreio;
    public bool ativaLuzSetaD, ativaLuzSetaE;
    public GameObject objLuzFreio, objLuzFarol, objLuzSetaD, objLuzSetaE;

    private float multiplicador = 1;
    private bool bateu;
    private Rigidbody corpoRigido;
    private AudioSource componenteAudio;

    void Awake()
    {
        corpoRigido = GetComponent<Rigidbody>();
        componenteAudio = GetComponent<AudioSource>();
        if (componenteAudio && PlayerPrefs.GetInt("somCarros", 1) != 1) Destroy(componenteAudio);
    }

    void Update()
    {
        float distanciaDoPlayer = Vector3.Distance(transform.position, MEPCONTROL.transformCamera.position);
        if (distanciaDoPlayer > MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawn)
        {
            MEPAI_Traffic_System_Controller.RemoveCar(gameObject);
            return;
        }

        float alvo = 0;
        if (!bateu && waypoint)
        {
            if (checaNovosParametrosWaypointAgora) LeParametrosDoWaypoint();
            alvo = Mathf.Min(topSpeed * multiplicador, VelocidadePraParar());
        }
        ativaLuzFreio = alvo <= 0 || alvo < currentSpeed - 0.01f;
        currentSpeed = Mathf.MoveTowards(currentSpeed, alvo, (ativaLuzFreio ? freada : aceleracao) * Time.deltaTime);
        if (!bateu && waypoint) Anda();
        AnimaEAcendeLuzes(distanciaDoPlayer <= MEPAI_Traffic_System_Controller.distanciaMaximaPraAnimarAI);
    }

    /// <summary>
    /// Pisca e multiplicador de velocidade do waypoint novo.
    /// </summary>
    void LeParametrosDoWaypoint()
    {
        checaNovosParametrosWaypointAgora = false;
        WaiPointCYVEVIA wp = waypoint.GetComponent<WaiPointCYVEVIA>();
        if (!wp) return;
        ativaLuzSetaD = wp.rightBlinker;
        ativaLuzSetaE = wp.leftBlinker;
        multiplicador = wp.aplicarMultiplicadorVelocidade ? wp.multiplicadorVelocidade : 1;
    }

    /// <summary>
    /// A velocidade com que ainda dá pra parar 2 m antes do collider sólido (que não é dele) mais
    /// perto na frente. Com a melhor detecção olha também pelos cantos da frente.
    /// </summary>
    float VelocidadePraParar()
    {
        int lados = MEPAI_Traffic_System_Controller.MEPAI_MelhorDetecaoDoPlayer ? 1 : 0;
        for (float d = 0; d < distanciaPraParar; d++)
        {
            for (int lado = -lados; lado <= lados; lado++)
            {
                Vector3 ponto = transform.position + transform.up + transform.forward * (meioComprimento + d + 0.5f) + transform.right * (lado * meiaLargura);
                foreach (Collider c in Physics.OverlapSphere(ponto, 0.5f))
                {
                    if (!c.isTrigger && !c.transform.IsChildOf(transform)) return Mathf.Sqrt(2 * freada * Mathf.Max(0, d - 2));
                }
            }
        }
        return topSpeed;
    }

    /// <summary>
    /// Vira e anda pro waypoint; chegando nele pega o próximo (ou o alternativo mais ou menos uma
    /// vez em três, como os peds). Sem próximo é fim do caminho e ele sai.
    /// </summary>
    void Anda()
    {
        Vector3 direcao = waypoint.position - transform.position;
        if (direcao.sqrMagnitude > 0.01f) transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direcao), Time.deltaTime * 3);
        if (MEPAI_Traffic_System_Controller.useRealisticMovement && corpoRigido) corpoRigido.velocity = direcao.normalized * currentSpeed;
        else transform.position = Vector3.MoveTowards(transform.position, waypoint.position, currentSpeed * Time.deltaTime);

        if (direcao.magnitude > 2) return;
        WaiPointCYVEVIA wp = waypoint.GetComponent<WaiPointCYVEVIA>();
        if (!wp || !wp.nextWayPoint)
        {
            MEPAI_Traffic_System_Controller.RemoveCar(gameObject);
            return;
        }
        waypoint = wp.altWayPoint && 10f < Random.Range(0f, 15f) ? wp.altWayPoint : wp.nextWayPoint;
        checaNovosParametrosWaypointAgora = true;
    }

    /// <summary>
    /// Perto da câmera: rodas, luzes e som, como nos vagões do trem. Batido: pisca-alerta.
    /// </summary>
    void AnimaEAcendeLuzes(bool perto)
    {
        bool pisca = perto && Time.time % 1f < 0.5f;
        Acende(objLuzFarol, perto && (MEPCONTROL.EhNoite || MEPCONTROL.TahChovendo));
        Acende(objLuzFreio, perto && ativaLuzFreio);
        Acende(objLuzSetaD, pisca && (ativaLuzSetaD || bateu));
        Acende(objLuzSetaE, pisca && (ativaLuzSetaE || bateu));
        if (componenteAudio) componenteAudio.enabled = perto;
        if (!perto) return;

        foreach (Transform roda in Wheels) roda.Rotate(currentSpeed * 100 * Time.deltaTime, 0, 0);
        if (componenteAudio)
        {
            componenteAudio.volume = MEPCONTROL.audioTrafegoAlto ? 0.8f : 0.5f;
            AudioClip som = currentSpeed < 1 ? somParado : somAndando;
            if (componenteAudio.clip != som || !componenteAudio.isPlaying)
            {
                componenteAudio.clip = som;
                componenteAudio.Play();
            }
        }
    }

    static void Acende(GameObject luz, bool acesa)
    {
        if (luz) luz.SetActive(acesa);
    }

    /// <summary>
    /// O ônibus do jogador bateu neste veículo: para onde está, com pisca-alerta, e fica parado.
    /// </summary>
    public void MakeTheCollision()
    {
        bateu = true;
        currentSpeed = 0;
        if (corpoRigido) corpoRigido.velocity = Vector3.zero;
    }
}
