/*
 * Plays the second chase cutscene and then hands control back for the chase. A Player staying in
 * this trigger while the director is not playing starts it: Level 5 is stored, the real lever,
 * exit door, Xokas and the FPS object are hidden, and the timeline plays. A coroutine waits for
 * the director to stop, then FunctionAfterTimeline calls FadeIn and loadPersecucion2. That places
 * the player at the checkpoint, starts sirens and chase music, copies a new controller onto
 * objetoBana, restores the hidden objects and destroys the cutscene objects.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

public class cinematicaPersecucion2 : MonoBehaviour
{
    public PlayableDirector timelineDirector;
    public GameObject objetoFPS;
    public GameObject objetoTimeLine;

    public GameObject nickiNicole;
    public GameObject objetoBana;
    public Animator nuevoAnimatordeBana;

    public AudioSource musica;

    public AudioClip musicaPersecucion2;

    public Animator[] sirenasAnim;

    public Transform fpsCheckpoint;

    public FadeInOut fade;

    public GameObject Xokas;

    public GameObject cinematicaPersecucion2Object;

    public AudioSource sirena;

    public GameObject palancaReal;

    public GameObject exitDoorReal;

    public CharacterController fpsCC;

    void OnTriggerStay(Collider other)
    {

        // The Playing check stops this trigger, which fires every physics step, from restarting
        // the cutscene while it runs.
        if (other.CompareTag("Player") && timelineDirector != null && timelineDirector.state != PlayState.Playing)
        {
            TimeLineReproduce();
        }
    }

    public void TimeLineReproduce()
    {
        PlayerPrefs.SetInt("Level", 5);

        palancaReal.SetActive(false);
        exitDoorReal.SetActive(false);
        Xokas.SetActive(false);

        // Desactiva el objeto del FPS
        objetoFPS.SetActive(false);

        // Reproduce el Timeline
        timelineDirector.Play();

        // Espera a que termine el Timeline para llamar a la función
        StartCoroutine(WaitForTimeline());
    }


    // Método que se llama después de que termine el Timeline
    void banaCambiaAnim()
    {

        if (objetoBana != null && nuevoAnimatordeBana != null)
        {
            // Asigna el nuevo Animator al objeto
            if (objetoBana.GetComponent<Animator>() != null)
            {
                // Only the runtimeAnimatorController is copied; nuevoAnimatordeBana serves just as
                // its source.
                objetoBana.GetComponent<Animator>().runtimeAnimatorController = nuevoAnimatordeBana.runtimeAnimatorController;
            }
            else
            {
                Debug.LogWarning("El objeto no tiene un componente Animator.");
            }
        }
        else
        {
            Debug.LogWarning("El objeto o el nuevo Animator son nulos.");
        }

    }
    IEnumerator WaitForTimeline()
    {
        // Espera hasta que termine el Timeline
        while (timelineDirector.state == PlayState.Playing)
        {
            yield return null;
        }

        FunctionAfterTimeline();

    }

    public void FunctionAfterTimeline()
    {

        fade.FadeIn();
        loadPersecucion2();
    }

    public void sirenasAccion()
    {
        if (sirenasAnim != null && sirenasAnim.Length > 0)
        {
            // Activa las animaciones en todos los animadores
            foreach (Animator anim in sirenasAnim)
            {
                anim.Play("animacionSirena");
            }
        }
        else
        {
            Debug.LogWarning("El arreglo sirenasAnim es nulo o está vacío.");
        }
    }

    public void loadPersecucion2()
    {

        palancaReal.SetActive(true);
        exitDoorReal.SetActive(true);
        // Disabling the CharacterController before the move keeps it from overriding the new
        // position.
        fpsCC.enabled = false;
        // Coloca el objeto FPS en la nueva posición
        objetoFPS.transform.position = fpsCheckpoint.transform.position;
        objetoFPS.transform.rotation = fpsCheckpoint.transform.rotation;
        fpsCC.enabled = true;

        sirenasAccion();
        musica.clip = musicaPersecucion2;
        musica.Play();
        sirena.Play();

        Destroy(objetoTimeLine);

        // Reactiva el objeto del FPS
        objetoFPS.SetActive(true);

        banaCambiaAnim();

        Xokas.SetActive(true);

        Destroy(nickiNicole);


        Debug.Log("Timeline terminado. Llamando a la función después del Timeline.");

        // Destroy takes effect at frame end, so the calls above complete first.
        Destroy(cinematicaPersecucion2Object);
    }


}
