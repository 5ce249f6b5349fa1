/*
 * Main menu start-up: it unlocks the extras button after the game is finished, and one second
 * later fills the extras labels and may show the news panel. Both coroutines wait one second
 * before reading the state they depend on.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DataMenu : MonoBehaviour
{
    public Button botonExtras;
    public string tituloNoticias;
    public GameObject Noticias;
    public TextMeshProUGUI banaVsMomo;
    public TextMeshProUGUI hardcore;
    public TextMeshProUGUI persecuText;
    public Button botonBanaMomoExtras;
    public Button extremoBoton;
    public Button persecucionBoton;
    void Start()
    {
        
        int juegoTerminado = PlayerPrefs.GetInt("JuegoTerminado",0);
        

        StartCoroutine(obtenerNoticias());
        
        
        if(juegoTerminado == 1){
            botonExtras.interactable = true;
        }

        StartCoroutine(ComprobarTexto());

    }


    System.Collections.IEnumerator ComprobarTexto(){
        yield return new WaitForSeconds(1);

        // Each label follows whether its button is interactable at this moment. The extreme-mode
        // label also shows the saved "hardcore" flag, or question marks while its button is
        // locked.
        persecuText.text = persecucionBoton.interactable ? "VOLVER A JUGAR PERSECUCIÓN" : "(Completar el bad ending)";
        banaVsMomo.text = botonBanaMomoExtras.interactable ? "BANA VS MOMO (VIDEO)" : "(Completar el juego)";
        hardcore.text = extremoBoton.interactable ? (PlayerPrefs.GetInt("hardcore", 0) == 1 ? "MODO EXTREMO: ACTIVADO" : "MODO EXTREMO: DESACTIVADO") : "?????????";

    }

     System.Collections.IEnumerator obtenerNoticias()
     {
        
        // The last news title already shown, read before the wait.
        string noticias = PlayerPrefs.GetString("noticias3","");


        yield return new WaitForSeconds(1);

        // The panel opens only for a non-empty title that differs from the stored one and is not
        // the "no tenes internet" marker. The title is then stored, so each new title shows once.
        if(tituloNoticias != ""){

            if(noticias != tituloNoticias && tituloNoticias != "no tenes internet"){
               Noticias.SetActive(true);
               PlayerPrefs.SetString("noticias3",tituloNoticias);
            }
            Debug.Log(PlayerPrefs.GetString("noticias3"));
        }
     }

}
