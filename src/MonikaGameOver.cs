/*
 * On the game-over screen, checks every frame for a monika.chr file in the game's data folder. The
 * first time it exists, it removes the restart and exit buttons, plays a text animation and a
 * sound, shows the monika object and then quits the application.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class MonikaGameOver : MonoBehaviour
{
    public GameObject botonReiniciar;
    public GameObject botonSalir;
    public AudioSource audioSource;
    public AudioClip clip;
    public Animator animacionText;
    public GameObject monika;
    public bool unaVezMonika;

    // Update is called once per frame
    void Update()
    {
        if (File.Exists(Application.dataPath + "/monika.chr") && !unaVezMonika)
        {
            StartCoroutine(MonikaFuncion());
            // Setting the flag right after starting the coroutine keeps later frames from starting
            // it again while the file still exists.
            unaVezMonika = true;
        }
    }

    private IEnumerator MonikaFuncion()
    {
        animacionText.Play("textoEliminado_cursed");
        Destroy(botonReiniciar);
        Destroy(botonSalir);
        // The waits add up to 6.3 seconds (1.8 + 2.5 + 2) from the text animation to
        // Application.Quit.
        yield return new WaitForSeconds(1.8f);
        audioSource.PlayOneShot(clip);
        yield return new WaitForSeconds(2.5f);
        monika.SetActive(true);
        yield return new WaitForSeconds(2);
        Application.Quit();
    }
}
