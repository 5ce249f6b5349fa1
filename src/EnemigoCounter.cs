/*
 * Fires this enemy's weapon on a timer and loads the GameOver scene if the player is inside its
 * trigger when a shot is fired. In single mode, InvokeRepeating calls DoAction every
 * retrasoSegundos, and each shot is delayed by offsetSegundos. In burst mode, a loop waits
 * offsetSegundos once, then fires rafagaCount shots 0.1 s apart and pauses retrasoSegundos between
 * bursts. The trigger stay and exit callbacks keep playerDetected current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemigoCounter : MonoBehaviour
{
    public bool playerDetected = false;
    public AudioClip disparoM4A1;
    public Animator animArma;
    public float retrasoSegundos;
    public float offsetSegundos;
    public bool rafaga = false;
    public int rafagaCount = 4;
    public AudioSource audioSource;
    public AudioClip headshot;
    public GameObject markerObj;
    void Start()
    {
        if (rafaga == false)
        {
            // Example: retrasoSegundos 2 and offsetSegundos 0.5 give shots at 0.5, 2.5 and 4.5 s.
            InvokeRepeating("DoAction", 0f, retrasoSegundos);
        }
        else
        {
            StartCoroutine(DoRafagaRoutine());
        }
    }

    void DoAction()
    {
        StartCoroutine(DoActionRutina());
    }

    IEnumerator DoActionRutina()
    {
        yield return new WaitForSeconds(offsetSegundos);
        GetComponent<DisparadorBala>().DispararBala();
        GetComponent<AudioSource>().PlayOneShot(disparoM4A1);
        animArma.Play("armadispara");
        // A hit plays the headshot clip, shows the marker, and loads GameOver 0.3 s later.
        if (playerDetected == true)
        {
            audioSource.PlayOneShot(headshot);
            markerObj.SetActive(true);
            yield return new WaitForSeconds (0.3f);
            SceneManager.LoadScene("GameOver");
            Debug.Log("Muerte");
        }
    }
    IEnumerator DoRafagaRoutine()
    {
        yield return new WaitForSeconds(offsetSegundos);
        while (true)
        {
            // Yielding on the nested coroutine waits for the whole burst to finish before the
            // pause starts.
            yield return StartCoroutine(DoRafaga());
            yield return new WaitForSeconds(retrasoSegundos);
        }
    }

    public IEnumerator DoRafaga()
    {
        // The shot sound plays once per burst, while the bullet and the animation repeat on every
        // iteration.
        GetComponent<AudioSource>().PlayOneShot(disparoM4A1);
        for (int i = 0; i < rafagaCount; i++)
        {
            animArma.speed = 2f;
            GetComponent<DisparadorBala>().DispararBala();
            animArma.Play("armadispara");
            if (playerDetected == true)
            {

                audioSource.PlayOneShot(headshot);
                markerObj.SetActive(true);
                yield return new WaitForSeconds(0.3f);
                SceneManager.LoadScene("GameOver");
                Debug.Log("Muerte");

            }
            // Example: with rafagaCount 4, a burst lasts about 0.4 s.
            yield return new WaitForSeconds(0.1f);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // OnTriggerStay sets this on every physics step while the player overlaps the trigger.
            playerDetected = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerDetected = false;
        }
    }
}
