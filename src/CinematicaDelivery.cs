/*
 * Runs the delivery cutscene in two phases over frames. Holding the left button while delivery is
 * set starts a fade-out once. On a later frame, once the fade no longer reports fading, it stores
 * Level 1, fades in and plays the timeline. It then swaps to the delivery camera, freezes the
 * player, and removes this object and the door. A two-second coroutine sets the skip flag on
 * saltearCinematicas.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

public class CinematicaDelivery : MonoBehaviour
{
    public PlayableDirector director;

    public bool unaVez;


    public TextMeshProUGUI textoData;

    public SC_FPSController fps;

    public GameObject bananirouModelo;

    public FadeInOut fade;

    public bool unaunaVez;

    public GameObject deliveryCamara;

    public GameObject bananirouCamara;

    public bool delivery;

    public GameObject puerta;

    public saltearCinematicas cinematica;
    void Update()
    {
        if (Input.GetMouseButton(0) && delivery)
        {
            StartCoroutine(cinematicaSalteable());
            ReproducirTimeline();
        }

        // unaunaVez keeps this block to one run even before the deferred Destroy calls take effect
        // at frame end.
        if (!fade.isFading && unaVez && !unaunaVez)
        {
            PlayerPrefs.SetInt("Level", 1);
            PlayerPrefs.Save();
            fade.FadeIn();
            director.Play();
            bananirouModelo.SetActive(false);
            bananirouCamara.SetActive(false);

            deliveryCamara.SetActive(true);
            fps.canMove = false;
            fps.quieto = true;
            textoData.text = "";
            unaunaVez = true;
            Destroy(gameObject);
            Destroy(puerta);
        }

    }



    private void ReproducirTimeline()
    {
        if (!unaVez && director != null)
        {
            fade.entraEscena = "";
            fade.FadeOut();
            unaVez = true;
        }
    }

    IEnumerator cinematicaSalteable()
    {
        yield return new WaitForSeconds(2f);
        cinematica.saltearDelivery = true;
    }

}
