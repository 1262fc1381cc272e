/*
 * Trailing wagon that chases a leading wagon: each frame it turns toward the leader and moves at
 * the leader's currentSpeed until within distanciaPraPararDoWaypoint. Its distance to the camera
 * decides the rest. Within 100 units, lights and sound follow the flags and the leader's speed;
 * within the controller's animation distance, the wheels spin; past the maximum spawn distance,
 * the controller removes it.
 */
using UnityEngine;

public class CyveviaTremTrailer : MonoBehaviour
{
    public Transform vagaoDaFrente;
    public NovoAI_SegueWaypoint scriptDoVagaoDaFrente;

    private bool animarLuzesAIs = false;
    public Transform[] Wheels;
    private float pitch;
    AudioSource componenteAudio;
    public AudioClip somParado;
    public AudioClip somAndando;
    Rigidbody corpoRigido;
    public bool mustStop, mustSlowDown;
    bool jaPediuPraMatar = false;
    bool killedBecauseItWasOverlapping = false;
    private Quaternion rotation;
    private float minSpeedDefault, accelDefault, inertiaDefault, speedLimitDefault;

    [Header("LUZES DO CARRO")]
    public bool ativaLuzFreio;
    public bool ativaLuzSetaD, ativaLuzSetaE, ativaLuzSetaD_blink, ativaLuzSetaE_blink;
    public GameObject objLuzFreio, objLuzFarol, objLuzSetaD, objLuzSetaE;
    

    public float distanciaPraPararDoWaypoint = 10f;
    private float topSpeed = 120f;
    private bool usarSom = true;

    void SeparaPartes()
    {
        transform.parent = null;
    }

    void OnEnable()
    {
        // The parent link is kept for 3 seconds after each enable, then dropped.
        Invoke("SeparaPartes", 3);
    }


    void Awake()
    {
        if (!vagaoDaFrente || !scriptDoVagaoDaFrente)
        {
            Debug.LogError("Faltou coisar o vagao da frente!");
        }

        // The somCarros preference defaults to 1, meaning sound on; when it is off, the
        // AudioSource is destroyed and usarSom makes later code skip audio calls.
        usarSom = PlayerPrefs.GetInt("somCarros", 1) == 1;
        try
        {
            componenteAudio = GetComponent<AudioSource>();
            if (!usarSom)
            {
                Destroy(componenteAudio);
            }
        }
        catch { }

        try
        {
            corpoRigido = GetComponent<Rigidbody>();
            corpoRigido.centerOfMass = new Vector3(0, -1, 0);
        }
        catch { }
    }

    void OnDisable()
    {
        // Guarded by usarSom because the AudioSource was destroyed when sound is off.
        if (usarSom)
        {
            componenteAudio.Stop();
            componenteAudio.enabled = false;
        }

    }

    void Update()
    {
        float distancia = Vector3.Distance(transform.position, vagaoDaFrente.position);
        // The wagon moves only while farther than the stop distance; each step is speed times
        // frame time, e.g. 20 times 0.02 moves 0.4 units.
        if (distancia > distanciaPraPararDoWaypoint)
        {
            transform.LookAt(vagaoDaFrente.position);
            transform.position = Vector3.MoveTowards(transform.position, vagaoDaFrente.position, Time.deltaTime * scriptDoVagaoDaFrente.currentSpeed);
        }

        float distanciaDoPlayerEIsso = Vector3.Distance(transform.position, MEPCONTROL.transformCamera.position);
        if (distanciaDoPlayerEIsso <= 100) { animarLuzesAIs = true; } else { animarLuzesAIs = false; }


        if (distanciaDoPlayerEIsso <= MEPAI_Traffic_System_Controller.distanciaMaximaPraAnimarAI)
        {
            try
            {
                if (Wheels.Length > 0)
                {
                    foreach (Transform roda in Wheels)
                    {
                        // Spins each wheel about its local x axis at speed times 100 degrees per
                        // second, e.g. speed 10 over 0.02 seconds turns 20 degrees.
                        roda.Rotate(scriptDoVagaoDaFrente.currentSpeed * 100 * Time.deltaTime, 0, 0);
                    }
                }
            }
            catch { }
        }
        else if (distanciaDoPlayerEIsso > MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawn)
        {
            // Removal is reached only outside the animation distance, because it is the else
            // branch of that check.
            MEPAI_Traffic_System_Controller.RemoveCar(this.gameObject);
        }

        if (animarLuzesAIs)
        {
            //LUZES
            try { objLuzFarol.SetActive(MEPCONTROL.EhNoite || MEPCONTROL.TahChovendo); } catch { }
            try { objLuzFreio.SetActive(ativaLuzFreio); } catch { }
            try { objLuzSetaD.SetActive(ativaLuzSetaD_blink); } catch { }
            try { objLuzSetaE.SetActive(ativaLuzSetaE_blink); } catch { }


            if (usarSom)
            {
                try
                {
                    componenteAudio.enabled = true;

                    if (MEPCONTROL.audioTrafegoAlto) { componenteAudio.volume = 0.8f; } else { componenteAudio.volume = 0.5f; }

                    // Below speed 1 the idle clip is chosen, otherwise the moving clip.
                    if (scriptDoVagaoDaFrente.currentSpeed < 1) { componenteAudio.clip = somParado; } else { componenteAudio.clip = somAndando; }

                    // Play is called only when stopped, so the clip keeps running across frames.
                    if (!componenteAudio.isPlaying) { componenteAudio.Play(); }

                }
                catch { }
            }
        }
        else
        {
            //LUZES
            try { objLuzFarol.SetActive(false); } catch { }
            // Beyond 100 units every light is switched off, and audio is stopped and disabled.
            try { objLuzFreio.SetActive(false); } catch { }
            try { objLuzSetaD.SetActive(false); } catch { }
            try { objLuzSetaE.SetActive(false); } catch { }

            if (usarSom)
            {
                componenteAudio.Stop();
                componenteAudio.enabled = false;
            }
        }
    }
}
