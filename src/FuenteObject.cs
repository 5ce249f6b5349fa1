/*
 * Collects four items at a fountain and, once all are in, runs a cutscene timeline that freezes
 * and hides the player. AgregarFuente reads the item held in agarre.itemSlot, marks that item's
 * flag and empties the slot. verificacionTotal then plays a drop sound and, the first time all
 * four flags are true, hands control to playableDirector. Whenever the director stops, at its end
 * or when Space is pressed during playback, OnTimelineFinished restores player, HUD, light and
 * movement. Start must subscribe before the cutscene plays, or the player is never restored.
 */
using UnityEngine;
using UnityEngine.Playables;

public class FuenteObject : MonoBehaviour
{
    public bool guitarra;
    public bool sombrero;
    public bool telefono;
    public bool botella;

    public CollisionTrigger agarre;

    public GameObject donramon;
    public GameObject guitarheroHUD;

    public AudioSource audioSource;
    public AudioClip aguaDrop;

    public PlayableDirector playableDirector;
    bool unaVez = false;
    public SC_FPSController fps;

    public AudioSource ambiente;

    public GameObject jugador;
    public GameObject linternaLuz;
    public GameObject canvas;

    public FadeInOut fade;
    public GameObject luzRoja;

    public PuertaObject puerta;

    public AudioClip ambienteRamon;

    public GameObject notaPuerta;

    public lolo loloo;

    public GameObject flechita;
    public GameObject flechitaParent;
    public AudioClip clipFlechita;

    public void Start()
    {
        if (playableDirector != null)
        {
            // Stopped fires both when the timeline reaches its end and when Update calls Stop, so
            // both paths share this restore.
            playableDirector.stopped += OnTimelineFinished;
        }
    }

    public void Update()
    {
        // Space skips the cutscene only while the director is playing, so presses during normal
        // play do nothing here.
        if (Input.GetKeyDown(KeyCode.Space) && playableDirector.state == PlayState.Playing)
        {
            audioSource.PlayOneShot(clipFlechita);
            Instantiate(flechita, flechitaParent.transform);
            playableDirector.Stop(); // Detenemos el Timeline
        }
    }

    public void AgregarFuente()
    {
        // Unknown item names fall through the switch unchanged, but still reach verificacionTotal
        // and its sound, as duplicates do.
        if (agarre.itemSlot != "")
        {
            switch (agarre.itemSlot)
            {
                case "guitarra":
                    // Verifica si ya se ha agregado la guitarra
                    if (!guitarra)
                    {
                        // A guitar already delivered leaves the slot as it is, so a duplicate is
                        // not consumed; only the guitar also hides guitarheroHUD.
                        guitarheroHUD.SetActive(false);
                        donramon.SetActive(true);
                        guitarra = true;
                        agarre.itemSlot = "";
                    }
                    break;
                case "sombrero":
                    // Verifica si ya se ha agregado el sombrero
                    if (!sombrero)
                    {
                        donramon.SetActive(true);
                        sombrero = true;
                        agarre.itemSlot = "";
                    }
                    break;
                case "telefono":
                    // Verifica si ya se ha agregado el teléfono
                    if (!telefono)
                    {
                        donramon.SetActive(true);
                        telefono = true;
                        agarre.itemSlot = "";
                    }
                    break;
                case "botella":
                    // Verifica si ya se ha agregado la botella
                    if (!botella)
                    {
                        donramon.SetActive(true);
                        botella = true;
                        agarre.itemSlot = "";
                    }
                    break;
            }
            verificacionTotal();
        }

    }

    void verificacionTotal()
    {
        audioSource.PlayOneShot(aguaDrop);
        // Verifica si se han agregado todos los objetos y el playableDirector no ha sido activado previamente
        if (guitarra && sombrero && telefono && botella && ! unaVez)
        {
            // unaVez makes this start only once; afterwards every item flag is true, so the cases
            // in AgregarFuente skip and never touch the destroyed donramon.
            StartCoroutine(loloo.wtf());
            canvas.SetActive(false);
            linternaLuz.SetActive(false);
            Destroy(donramon);
            ambiente.clip = ambienteRamon;
            ambiente.Play();
            fps.canMove = false;
            fps.quieto = true;
            playableDirector.Play();
            // The player object is deactivated last, after its controller is frozen;
            // OnTimelineFinished reactivates it.
            jugador.SetActive(false);
            unaVez = true;
        }
    }

    void OnTimelineFinished(PlayableDirector aDirector)
    {
        // Besides undoing the cutscene, the stop changes state: the note is destroyed, the red
        // light turned on and puerta.puertaAbierta set false.
        Destroy(notaPuerta);
        fade.FadeIn();
        jugador.SetActive(true);
        // Habilitar controles y ocultar la cámara del estudio
        canvas.SetActive(true);
        linternaLuz.SetActive(true);
        fps.canMove = true;
        fps.quieto = false;
        luzRoja.SetActive(true);
        puerta.puertaAbierta = false;
        // Dejar la cámara del jugador abierta
        Debug.Log("El Timeline ha terminado de reproducirse.");
    }
}
