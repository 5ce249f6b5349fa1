/*
 * Runs when the assigned PlayableDirector stops, or when SaltearCocina is called directly. It
 * restores player movement and ambient audio levels, shows bananirouModelo, clears the skip flag
 * on saltearCinematicas, optionally calls its Forward, and destroys objetoAEliminar. The stopped
 * handler is added in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.Playables;

public class EliminarObjetoAlFinalizarTimeline : MonoBehaviour
{
    public PlayableDirector playableDirector;
    public GameObject objetoAEliminar;

    public SC_FPSController fps;
    public GameObject bananirouModelo;
    public AudioSource grillos;
    public AudioSource ambiente;
    public saltearCinematicas saltearCinematica;
    public bool salteoReal;

    void Start()
    {
        playableDirector.stopped += OnPlayableDirectorStopped;
    }

    void OnDestroy()
    {
        playableDirector.stopped -= OnPlayableDirectorStopped;
    }

    void OnPlayableDirectorStopped(PlayableDirector aDirector)
    {
        // Stops reported by any other director are ignored.
        if (aDirector == playableDirector)
        {
            SaltearCocina();
        }
    }

    public void SaltearCocina()
    {
        grillos.volume = 0.5f;
        ambiente.volume = 1f;
        bananirouModelo.SetActive(true);
        fps.canMove = true;
        fps.quieto = false;
        saltearCinematica.saltearCocina = false;
        // The cinematic is also moved forward only when salteoReal is set.
        if (salteoReal == true)
        {
            saltearCinematica.Forward();
        }
            Destroy(objetoAEliminar);
    }
    
}
