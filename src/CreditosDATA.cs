/*
 * Runs the credits scene: on start it records the finished-game progress in PlayerPrefs, and it
 * returns to the main menu when the timeline stops.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditosDATA : MonoBehaviour
{
   public UnityEngine.Playables.PlayableDirector playableDirector;
   
    // Start is called before the first frame update
    void Start()
    {
        playableDirector.stopped += OnPlayableDirectorStopped;
        
        // Resets the coin flag, places progress at level 3 and marks the game as finished, which
        // DataMenu and DataPersecucion read.
        PlayerPrefs.SetInt("moneda7",0);
        PlayerPrefs.SetInt("Level",3);
        PlayerPrefs.SetInt("JuegoTerminado",1);
    }

    void OnPlayableDirectorStopped(UnityEngine.Playables.PlayableDirector aDirector)
    {
        // The event passes the director that stopped. Only this component's own director ends the
        // credits.
        if (playableDirector == aDirector)
        {
            terminaCreditos();
        }
    }

    public void terminaCreditos(){
        SceneManager.LoadScene("MainMenu");
    }
}
