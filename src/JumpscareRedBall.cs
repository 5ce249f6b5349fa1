/*
 * Triggers a jumpscare when the player stays in this trigger, unless camaObject reports the player
 * hidden. In freddy mode, freddyVar must first pass 20 s of stay time before the player is caught.
 * jumpscareFuncion plays the sound and animation and sets the controller's death flag. After that,
 * SC_FPSController turns the camera to EnemyTransform and loads the game-over scene.
 */
using UnityEngine;

public class JumpscareRedBall : MonoBehaviour
{
    public Transform jumpscareTransform;
    public Transform EnemyTransform;
    public Animator bola;
    public GameObject luz;
    public AudioSource audioSource;
    public AudioClip redballJumpscare;
    public bool unaVez;
    public CamaObject camaObject;
    public SC_FPSController fps;
    public GameObject borraObjectoAdd;
    public bool ps1style;
    public Material materialPS1;
    public Renderer renderizado;
    public bool freddy;
    public float freddyVar;

    void OnTriggerStay(Collider collision)
    {
        if (!freddy)
        {
            if (collision.CompareTag("Player") && !unaVez)
            {
                // fps is taken from the colliding player, replacing any value assigned beforehand.
                fps = collision.GetComponent<SC_FPSController>();
                jumpscare();
            }
               
        }
        else
        {
            // Counts for any collider in the trigger, not only the player; OnTriggerExit takes
            // back a single step at double rate.
            freddyVar += Time.deltaTime;

            if (freddyVar > 20 && collision.CompareTag("Player") && !unaVez)
            {
                fps = collision.GetComponent<SC_FPSController>();
                jumpscare();
            }
        }
    }

    void OnTriggerExit(Collider collision)
    { 
        if (freddy)
        freddyVar -= Time.deltaTime * 2;
    }

    void jumpscare()
    {

        // unaVez stays false while the player is hidden, so the check repeats on every later stay.
        if (camaObject != null)
        {
            if (camaObject.escondido == false)
            {
                jumpscareFuncion();
            }
        }
        else
        {
            jumpscareFuncion();
        }
    }

    public void jumpscareFuncion()
    {
        if (borraObjectoAdd != null)
        {
            Destroy(borraObjectoAdd);
        }

        if (ps1style)
        {
            renderizado.material = materialPS1;
        }

        audioSource.PlayOneShot(redballJumpscare);
        bola.Play("redballjumpscare");

        if (luz != null)
        {
            luz.SetActive(true);
        }

        fps.jumpscareTranform = jumpscareTransform;
        fps.EnemyTransform = EnemyTransform;
        fps.death = true;

        unaVez = true;
    }
}
