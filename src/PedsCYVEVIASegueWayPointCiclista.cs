using UnityEngine;

/// <summary>
/// Movimenta um objeto na direção de um objetivo.
/// </summary>
public class PedsCYVEVIASegueWayPointCiclista : MonoBehaviour
{
    #region VARIABLES    
    /// <summary>
    /// Controle e Animação de rotação física.
    /// </summary>
    public Transform roda1, roda2;
    #region Public Variables
    /// <summary>
    /// Velocidade do movimento do Ped.
    /// </summary>
    public float speed = 15;
    /// <summary>
    /// Controle pra ativar e desativar a rotação do ped.
    /// </summary>
    public bool podeRotacionar = true;
    /// <summary>
    /// Destroi o ciclista em vez de devolver ele pro pool.
    /// </summary>
    public bool matarEmVezDeDevolverProPool;
    #endregion
    #region Private Variables
    private float speedAplicada;
    #endregion
    #region Cached Variables
    /// <summary>
    /// Referencia do objetivo que ele deve seguir.
    /// </summary>
    [HideInInspector] public Transform waypoint;
    /// <summary>
    /// Referencia do script do objetivo que ele deve seguir.
    /// </summary>
    private WaiPointPeds scriptDoWaypoint;
    /// <summary>
    /// aplica um altWaypoint.
    /// </summary>
    private bool aplicaAltPoint;
    /// <summary>
    /// Referencia dist do wp atual.
    /// </summary>
    private float distanciaDoWaypointAtual;
    /// <summary>
    /// Controla se ele ja assumiu o nextwaypoint.
    /// </summary>
    private bool jahCalculouNextWaypoint;
    /// <summary>
    /// Referencia de distancia da coordenada do player.
    /// </summary>
    private float distanciaDoPlayer;
    /// <summary>
    /// Controla se pode andar agora.
    /// </summary>
    public int tipoMovimento = 1; //0 = parado 1 = anda 2 = espera teleport
    /// <summary>
    /// Pode andar agora ?.
    /// </summary>
    public bool podeAndarAgora = true;
    /// <summary>
    /// Se ja pediu pra desativar o animator.
    /// </summary>
    private bool jaPediuPraDesativarAnimator;
    public Transform waypointTeleportNovo;
    public bool esperaTeleport;
    
    #endregion
    #region tikTak
    private Vector3 direcaoPraRotacionar;
    private float tikTak, tikTakMax = 5;
    #endregion
    #endregion
    #region AWAKE and ONENABLE

    private void Awake()
    {
        //Pegando um tikTak max randomico pra dar uma variada nas horas da coisa.
        tikTakMax = UnityEngine.Random.Range(4f, 7f);
    }
    void OnEnable()
    {
        // Each enable picks a new speed between half and 1.3 times speed, so with speed 15 a
        // reused cyclist moves at 7.5 to 19.5 units per second.
        speedAplicada = UnityEngine.Random.Range(speed * 0.5f, speed * 1.3f);
    }
    /// <summary>
    /// Resseta todas as variaveis depois que o objeto é destruido ou volta pro pool.
    /// </summary>
    void OnDisable()
    {
        // Runs both on pooling and on destroy, so a pooled cyclist comes back at the origin with
        // no waypoint and movement type 1.
        tikTak = 0;
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;

        podeRotacionar = true;
        waypoint = null;

        scriptDoWaypoint = null;
        aplicaAltPoint = false;
        distanciaDoWaypointAtual = 0;

        jahCalculouNextWaypoint = false;
        distanciaDoPlayer = 0;
        jaPediuPraDesativarAnimator = false;

        waypointTeleportNovo = null;
        tipoMovimento = 1;
        esperaTeleport = false;

        podeAndarAgora = true;

        direcaoPraRotacionar = Vector3.zero;
    }
    #endregion

    #region VOID GERENCIA CHECK ASSUME NOVO WP
    /// <summary>
    /// Assume um wp novo assim que termina o trajeto dele pra pegar outro novo.
    /// </summary>
    public void AssumeNovoWaypoint()
    {
        try
        {                        
            // Any exception in here, such as a null waypoint or a waypoint without WaiPointPeds,
            // is swallowed and the cyclist keeps its current target.
            distanciaDoWaypointAtual = Vector3.Distance(this.transform.position, waypoint.position);                       

            if (distanciaDoWaypointAtual < 0.5f) //A distancia atual do ped faz ele pegar o nextwp.            
            {
                // The flag makes the next waypoint get picked once per arrival, so staying inside
                // the 0.5 radius for several frames does not skip points.
                if (!jahCalculouNextWaypoint)
                {
                    scriptDoWaypoint = waypoint.GetComponent<WaiPointPeds>();

                    jahCalculouNextWaypoint = true;                

                    if (scriptDoWaypoint.nextWayPoint)
                    {
                        aplicaAltPoint = false;

                        if (scriptDoWaypoint.altWayPoint)
                        {
                            // Range(0,15) goes above 10 about one time in three, so the alternate
                            // path is taken roughly a third of the time when it exists.
                            aplicaAltPoint = 10f < UnityEngine.Random.Range(0f, 15f);
                        }

                        if (aplicaAltPoint)
                        {
                            waypoint = scriptDoWaypoint.altWayPoint;                        
                        } else
                        {
                            waypoint = scriptDoWaypoint.nextWayPoint;                        
                        }
                    } else
                    {
                        // A waypoint with no nextWayPoint is a path end, so the cyclist is
                        // destroyed or sent back to the pool there.
                        if (matarEmVezDeDevolverProPool)
                        {
                            Destroy(this.gameObject);
                        }
                        else
                        {
                            MEPAI_Traffic_System_Controller.RemoveCiclista(this.gameObject);
                        }
                    }                                
                }
            }
            else
            {
                // Clears the flag once the cyclist leaves the 0.5 radius, so the next waypoint it
                // reaches can advance it again.
                jahCalculouNextWaypoint = false;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Destroi o ciclista se ele passar da distancia maxima permitida do jogador.
    /// </summary>
    private void MataCiclista()
    {
        // Called every tikTakMax seconds, not every frame, so a cyclist can stay out of range for
        // up to about 7 seconds before it is removed.
        distanciaDoPlayer = Vector3.Distance(this.transform.position, MEPCONTROL.transformCamera.position);

        if (distanciaDoPlayer > MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawnPED || waypoint == null)
        {
            if (matarEmVezDeDevolverProPool)
            {
                Destroy(this.gameObject);
            }
            else
            {
                MEPAI_Traffic_System_Controller.RemoveCiclista(this.gameObject);
            }
        }
    }
    #endregion


    void Update()
    {
        ControlaPedestreUpdate();
        // Rotation runs in both calls when moving, so a moving cyclist is turned toward its
        // waypoint twice per frame.
        MovePedestreFixedUpdate();

        #region TIKTAK        
        // Each instance gets its own tikTakMax between 4 and 7 seconds, which spreads the distance
        // checks of many cyclists over different frames.
        tikTak += Time.deltaTime;
        if (tikTak >= tikTakMax)
        {
            tikTak = 0;
            MataCiclista();
        }
        #endregion
    }

    #region MOVIMENTA O PED

    /// <summary>
    /// Gira as rodas e rotaciona o ciclista.
    /// </summary>
    private void ControlaPedestreUpdate()
    {

        switch (tipoMovimento)
        {
            case 0: //parado
                podeAndarAgora = false;

                break;
            case 1: //anda
                float distanciaDoPlayer = Vector3.Distance(this.transform.position, MEPCONTROL.transformCamera.position);
                // Wheels only spin inside the animation distance, and the cyclist still moves and
                // turns beyond it.
                if (distanciaDoPlayer <= MEPAI_Traffic_System_Controller.distanciaMaximaPraAnimarAI)
                {
                    //Rodando fisicamente.
                    roda1.Rotate(Time.deltaTime * speedAplicada, 0, 0);
                    roda2.Rotate(Time.deltaTime * speedAplicada, 0, 0);
                }

                RotacionaPedAgora();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Rotaciona o ped agora na direção do waypoint atual dele.
    /// </summary>
    private void RotacionaPedAgora()
    {
        try
        {
            // Skips rotation when podeRotacionar is off, or when almost on the waypoint, because
            // LookRotation of a near-zero vector gives no usable direction.
            if (podeRotacionar && Vector3.Distance(waypoint.position, this.transform.position) > 0.01f)
            {
                Quaternion lookTarget = Quaternion.LookRotation(waypoint.position - this.transform.position);
                // Slerp by deltaTime times 10 eases the turn over several frames instead of
                // snapping to the new heading.
                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, lookTarget, Time.deltaTime * 10);
            }         
        }
        catch
        {
        }
    }

    /// <summary>
    /// Processa o movimento do ped e rotacao dele.
    /// </summary>
    private void MovePedestreFixedUpdate()
    {
        try
        {
            switch (tipoMovimento)
            {
                case 1: //anda

                    RotacionaPedAgora();
                    // MoveTowards never overshoots, so the cyclist stops exactly on the waypoint
                    // and then falls inside the 0.5 arrival radius.
                    this.transform.position = Vector3.MoveTowards(this.transform.position, waypoint.position, Time.deltaTime * speedAplicada);

                    AssumeNovoWaypoint();

                    break;

                case 2: //TELEPORT

                    //Mudando o waypoint dele agora.
                    this.transform.position = waypointTeleportNovo.position;

                    // A teleport lasts one frame, and walking resumes from the new position toward
                    // the same waypoint.
                    tipoMovimento = 1;
                    //Prosseguir o movimento de passeio.

                    break;
                default:
                    break;
            }
        }
        catch
        {
            // A failure while moving or teleporting, such as a null waypoint or teleport target,
            // removes the cyclist instead of leaving it stuck.
            if (matarEmVezDeDevolverProPool)
            {
                Destroy(this.gameObject);
            }
            else
            {
                MEPAI_Traffic_System_Controller.RemoveCiclista(this.gameObject);
            }
            return;
        }
    }
    #endregion
}
