/*
 * Chase scene set-up: it shows the tutorial only when the saved level is 4, and removes the key
 * until the game has been finished once.
 */
using UnityEngine;

public class DataPersecucion : MonoBehaviour
{

    public GameObject tutorialBox;
    public GameObject llave;
    // Start is called before the first frame update
    void Start()
    {
        int nivel = PlayerPrefs.GetInt("Level");
        int juegoTerminado = PlayerPrefs.GetInt("JuegoTerminado",0);

        if(nivel == 4){
            tutorialBox.SetActive(true);
        }

        if(juegoTerminado == 0){
            Destroy(llave);
        }

    }

   
}
