using UnityEngine;
/// <summary>
/// Movimenta um ped na direção de um wp.
/// </summary>
public class PedsCYVEVIASegueWayPointSoPedestre : MonoBehaviour
{
    #region VARIABLES
    #region Consts for Animator variables
    /// <summary>
    /// Hashes are worked out once per instance so SetFloat and SetBool do not hash the parameter
    /// names each frame.
    /// </summary>
    public readonly int idAnimAnda = Animator.StringToHash("Speed");
    public readonly int idAnimSentado = Animator.StringToHash("Sentado");
    #endregion
    #region Public Variables
    /// <summary>
    /// Velocidade do movimento do Ped.
    /// </summary>
    public float speed = 0.9f;
    /// <summary>
    /// Controle pra ativar e desativar a rotação do ped.
    /// </summary>
    public bool podeRotacionar = true;
    /// <summary>
    /// Usa um ponto aleatorio perto do waypoint em vez do proprio waypoint.
    /// </summary>
    private bool usarWaypointSubstituto = true;
    /// <summary>
    /// When true the ped is destroyed instead of going back to the pool at path ends, out of range,
    /// or on a movement error.
    /// </summary>
    public bool matarEmVezDeDevolverProPool;
    #endregion
    #region Cached Variables
    /// <summary>
    /// Animator do ped.
    /// </summary>
    public Animator anim;
    /// <summary>
    /// Referencia do objetivo que ele deve seguir.
    /// </summary>
    [HideInInspector] public Transform waypoint;
    /// <summary>
    /// Novo objetivo WAYPOINT substituto.
    /// </summary>
    private Transform waypointSubstituto;
    /// <summary>
    /// A helper object made in Awake serves as the real walk target, a random point near the
    /// waypoint so peds on one path do not walk in single file.
    /// </summary>
    private GameObject objWaypointSubstituto;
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
    /// Se ja pediu pra desativar o animator.
    /// </summary>
    private bool jaPediuPraDesativarAnimator;
    /// <summary>
    /// Array com os renderers de todo esse ped.
    /// </summary>
    private SkinnedMeshRenderer[] rendererDaPessoa;
    #endregion

    /// <summary>
    /// Controla se pode andar agora.
    /// </summary>
    public int tipoMovimento = 1; //0 = parado 1 = anda 2 = espera teleport

    public Transform waypointTeleportNovo;
    public bool esperaTeleport;

    /// <summary>
    /// Pode andar agora ?.
    /// </summary>
    public bool podeAndarAgora = true;
    #region tikTak
    private Vector3 direcaoPraRotacionar;

    private float tikTak, tikTakMax = 5;    
    #endregion
    #endregion

    #region AWAKE and ONENABLE

    private void Awake()
    {
        #region ANIMATOR
        // GetComponent returns null instead of throwing when there is no Animator, so later anim
        // calls fail and not this line.
        try { anim = GetComponent<Animator>(); }
        catch { }
        #endregion
        #region Renderer
        try { rendererDaPessoa = GetComponentsInChildren<SkinnedMeshRenderer>(); }
        catch { }
        #endregion

        //Pegando um tikTak max randomico pra dar uma variada nas horas da coisa.
        tikTakMax = UnityEngine.Random.Range(4f, 7f);

        // The substitute target has to exist before OnEnable, which reads it right away.
        if (usarWaypointSubstituto)
        {
            objWaypointSubstituto = new GameObject("w");
            waypointSubstituto = objWaypointSubstituto.transform;
        }
    }
    void OnEnable()
    {
        // Needs waypoint set before enabling, since it is null after OnDisable, so the spawner has
        // to assign it before turning the ped back on.
        waypointSubstituto.position = waypoint.position;
    }
    /// <summary>
    /// Resseta todas as variaveis depois que o objeto é destruido ou volta pro pool.
    /// </summary>
    void OnDisable()
    {
        // Runs both on pooling and on destroy, so a pooled ped comes back at the origin with no
        // waypoint and movement type 1.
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
    /// <summary>
    /// Destroi junto o alvo substituto criado no Awake.
    /// </summary>
    void OnDestroy()
    {
        Destroy(objWaypointSubstituto);
    }
    #endregion

    #region VOID DE RENDERER PRA DESATIVAR ANIMATOR OFFSCREEN    
    /// <summary>
    /// Desativa ou Ativa os renderers e animations em uma chamada.
    /// </summary>
    /// <param name="ehPraAtivar"></param>
    private void AtivaDesativaRenderer(bool ehPraAtivar)
    {
        // Turning off the animator along with the meshes saves animation work while no camera sees
        // the ped.
        anim.enabled = ehPraAtivar;

        for (int i = 0; i < rendererDaPessoa.Length; i++)
        {
            rendererDaPessoa[i].enabled = ehPraAtivar;
        }
    }
    /// <summary>
    /// Ensina pro ped que ele está sendo usado na tela.
    /// </summary>
    private void OnBecameVisible()
    {
        // Unity sends these only to objects with a renderer on this same GameObject.
        AtivaDesativaRenderer(true);
    }
    /// <summary>
    /// Ensina pro ped que ele nao está sendo usado na tela.
    /// </summary>
    private void OnBecameInvisible()
    {
        AtivaDesativaRenderer(false);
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
            if (usarWaypointSubstituto)
            {
                // Arrival is checked against the substitute point when it is in use, because that
                // is where the ped actually walks.
                distanciaDoWaypointAtual = Vector3.Distance(this.transform.position, waypointSubstituto.position);
            }
            else
            {
                distanciaDoWaypointAtual = Vector3.Distance(this.transform.position, waypoint.position);
            }

            if (distanciaDoWaypointAtual < 0.5f) //A distancia atual do ped faz ele pegar o nextwp.            
            {
                if (!jahCalculouNextWaypoint)
                {                
                    // Path links are read from the real waypoint, never the substitute, so the
                    // substitute only moves the walk target.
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

                        if (usarWaypointSubstituto)
                        {
                            float distanciaDevePasseio = 1.5f;

                            // Picks a point within plus or minus 1.5 on X and Z at the waypoint
                            // height, for example waypoint (10,0,4) gives a target in x 8.5 to
                            // 11.5, z 2.5 to 5.5.
                            waypointSubstituto.position = new Vector3(UnityEngine.Random.Range(waypoint.position.x - distanciaDevePasseio, waypoint.position.x + distanciaDevePasseio),
                                waypoint.position.y, UnityEngine.Random.Range(waypoint.position.z - distanciaDevePasseio, waypoint.position.z + distanciaDevePasseio));

                        }                                  
                    } else
                    {
                        // A waypoint with no nextWayPoint is a path end, so the ped is destroyed
                        // or pooled there.
                        if (matarEmVezDeDevolverProPool)
                        {
                            Destroy(this.gameObject);
                        }
                        else
                        {
                            MEPAI_Traffic_System_Controller.RemovePed(this.gameObject);
                        }
                    }                                
                }
            }
            else
            {
                // Clears the flag once the ped leaves the 0.5 radius, so the next arrival can
                // advance the waypoint again.
                jahCalculouNextWaypoint = false;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Destroi o ped se ele passar da distancia maxima permitida do jogador.
    /// </summary>
    private void MataPedestre()
    {
        distanciaDoPlayer = Vector3.Distance(this.transform.position, MEPCONTROL.transformCamera.position);

        if (distanciaDoPlayer > MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawnPED || waypoint == null)
        {
            if (matarEmVezDeDevolverProPool)
            {
                Destroy(this.gameObject);
            }
            else
            {                
                MEPAI_Traffic_System_Controller.RemovePed(this.gameObject);                
            }            
        }
    }
    #endregion

    #region UPDATE E FIXEDUPDADE
    void Update()
    {
        MovePedestreUpdate();
        MovePedestreFixedUpdate();

        #region TIKTAK        
        // Each instance gets its own tikTakMax between 4 and 7 seconds, which spreads the distance
        // checks of many peds over different frames.
        tikTak += Time.deltaTime;
        if (tikTak >= tikTakMax)
        {
            tikTak = 0;
            MataPedestre();
        }
        #endregion        
    }
    #endregion

    #region OUTROS VOIDS

    /// <summary>
    /// Desativa de imediato o animator.
    /// </summary>
    public void DesativaAnimator()
    {
        anim.enabled = false;
    }

    /// <summary>
    /// Ativa o animator agora.
    /// </summary>
    public void AtivaAnimatorAgora()
    {
        if (!anim.enabled)
        {
            jaPediuPraDesativarAnimator = false;
            // Cancels a pending delayed shutdown so a ped that starts walking again does not lose
            // its animator 5 seconds later.
            CancelInvoke(MEPAI_Traffic_System_Controller.strInvokeDesativaAnimator);
            anim.enabled = true;
        }        
    }
    /// <summary>
    /// Ativa animações e rotaciona o ped.
    /// </summary>
    private void MovePedestreUpdate()
    {

        switch (tipoMovimento)
        {
            case 0: //parado
                podeAndarAgora = false;
                // Sets speed to 0 first so the ped goes idle, then shuts off the animator after 5
                // seconds.
                anim.SetFloat(idAnimAnda, 0);
                if (!jaPediuPraDesativarAnimator)
                {
                    // The flag means only one delayed shutdown is scheduled, not one per frame
                    // while the ped stands still.
                    jaPediuPraDesativarAnimator = true;
                    Invoke(MEPAI_Traffic_System_Controller.strInvokeDesativaAnimator, 5);
                }

                break;
            case 1: //anda
                // Set to true right before the check, so in this case the else branch always runs.
                podeAndarAgora = true;
                AtivaAnimatorAgora();

                if (!podeAndarAgora)
                {
                    anim.SetFloat(idAnimAnda, 0);
                    anim.SetBool(idAnimSentado, false);
                } else
                {                   
                    
                    anim.SetBool(idAnimSentado, false);

                    anim.SetFloat(idAnimAnda, 1);
                }
                if (podeRotacionar) RotacionaPedAgora();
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
            if (usarWaypointSubstituto)
            {
                if (Vector3.Distance(waypointSubstituto.position, this.transform.position) > 0.01f)
                {
                    direcaoPraRotacionar = waypointSubstituto.position - this.transform.position;                    
                    if (direcaoPraRotacionar.magnitude > 0)
                    {
                        // Unlike the cyclist, the ped snaps straight to face its target with no
                        // smoothing.
                        this.transform.rotation = Quaternion.LookRotation(direcaoPraRotacionar);
                    }
                }
            } else
            {
                if (Vector3.Distance(waypoint.position, this.transform.position) > 0.01f)
                {
                    direcaoPraRotacionar = waypoint.position - this.transform.position;                    
                    if (direcaoPraRotacionar.magnitude > 0)
                    {
                        this.transform.rotation = Quaternion.LookRotation(direcaoPraRotacionar);
                    }
                }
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
                    #region SETA POSICAO PRA ANDAR                    

                    if (usarWaypointSubstituto)
                    {
                        // Speed is not randomised here, so every ped walks at exactly speed units
                        // per second.
                        this.transform.position = Vector3.MoveTowards(this.transform.position, waypointSubstituto.position, Time.deltaTime * speed);
                    } else
                    {
                        this.transform.position = Vector3.MoveTowards(this.transform.position, waypoint.position, Time.deltaTime * speed);
                    }                    

                    #endregion
                    #region  NOVO WAYPOINT

                    AssumeNovoWaypoint();

                    #endregion

                    break;

                case 2: //TELEPORT

                    //Mudando o waypoint dele agora.
                    this.transform.position = waypointTeleportNovo.position;

                    // A teleport lasts one frame, and walking resumes toward the same target.
                    tipoMovimento = 1;
                    //Prosseguir o movimento de passeio.

                    break;
                default:
                    break;
            }
        } catch
        {
            // A failure while moving, such as a null waypoint or teleport target, removes the ped.
            if (matarEmVezDeDevolverProPool)
            {
                Destroy(this.gameObject);
            }
            else
            {
                MEPAI_Traffic_System_Controller.RemovePed(this.gameObject);
            }
            return;
        }
    }
    #endregion

}
