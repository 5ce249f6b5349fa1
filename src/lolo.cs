/*
 * Posts chat-style notifications on screen. Mensaje plays a sound, instantiates the notification
 * prefab under parentObject, sets its text and schedules Termina to start an exit animation after
 * the given number of seconds. The coroutines intro, agusbobTexto, lolo777 and wtf are timed
 * scripts of Mensaje calls and must be run with StartCoroutine, as loloTrigger does.
 * redballGameOver posts a single message and is called from RedBallController.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Video;

public class lolo : MonoBehaviour
{
    public GameObject notificacionPrefab;  // Prefab del objeto a crear
    public GameObject parentObject;        // GameObject al que se le añade el objeto creado
    public AudioClip quehacelolo;
    public AudioSource audioSource;
    public AudioClip clip;

    void Start()
    {
    }

    /// <summary>
    /// Messages appear at 4, 6, 8, 14, 22, 25, 28.5, 31.5, 37.5 and 46.5 seconds after the
    /// coroutine starts.
    /// </summary>
    public IEnumerator intro()
    {
        yield return new WaitForSeconds(4);

        Mensaje("[loloomorales]: Te envió un mensaje de voz.", 2);

        yield return new WaitForSeconds(2);

        Mensaje("[loloomorales]: Te envió un mensaje de voz.", 2);

        yield return new WaitForSeconds(2);

        Mensaje("[loloomorales]: Te envió un mensaje de voz.", 2);

        // The voice clip plays right after the third voice-message notice, on top of that notice's
        // own sound.
        audioSource.PlayOneShot(quehacelolo);

        yield return new WaitForSeconds(6);

        Mensaje("[loloomorales]: hola eu que paso recien te robaron ?? xq acabo de ver un clip donde alguien te corta stream", 7);

        yield return new WaitForSeconds(8);

        Mensaje("[loloomorales]: decime si esta todo bien prro", 2);

        yield return new WaitForSeconds(3);

        Mensaje("[loloomorales]: ACABASTE DE PRENDER WTFF T VEO EN UNAS CAMARAS", 2.5f);

        yield return new WaitForSeconds(3.5f);

        Mensaje("[loloomorales]: para.. creo q ya se q pasa, te secuestraron...", 3f);

        yield return new WaitForSeconds(3);

        Mensaje("[loloomorales]: eso por descargar juegos con viruca.", 2.5f);

        yield return new WaitForSeconds(6);

        Mensaje("[loloomorales]: ahora en el chat están todos denunciando para que saquen el stream", 8);

        yield return new WaitForSeconds(9);

        Mensaje("[loloomorales]: tranca amigo. te voy a sacar de esta", 5);

        // loloUnaVez is stored only after the last message, so a sequence cut short before 46.5
        // seconds leaves it unset.
        PlayerPrefs.SetInt("loloUnaVez", 1);
    }

    public IEnumerator agusbobTexto(){

        Mensaje("[illojuan]: jijiji.", 1);

        yield return new WaitForSeconds(1.1f);

        Mensaje("[loloomorales]: no entiendo por que estás como asustado. yo no veo nada.", 5);

        // The third message comes 13.6 seconds after the first (1.1 + 12.5).
        yield return new WaitForSeconds(12.5f);

        Mensaje("[illojuan]: ostia tio madre mia yo no puedo creer lo que te esta pasando", 5);
    }
    public IEnumerator lolo777(){
        
        yield return new WaitForSeconds(3);

        Mensaje("[loloomorales]: FIJATE SI PODES USAR ESA TARJETA CON EL LECTOR DE ABAJO", 6);
    }

    public void redballGameOver(){
        Mensaje("[loloomorales]: que virgen.", 3);
    }

    public IEnumerator wtf(){

        yield return new WaitForSeconds(3);

        Mensaje("[loloomorales]: wtf que verga acaba de pasar", 4.5f);
        yield return new WaitForSeconds(4);
    }

    /// <summary>
    /// Termina is scheduled by name through Invoke, so renaming that method breaks the call without
    /// a compile error. The scheduled Termina is not tied to the object created here: it acts on
    /// the first loloCode found under parentObject. With several notifications alive, that may not
    /// be the one this call created.
    /// </summary>
    public void Mensaje(string texto, float tiempoFinaliza)
    {
        // Reproduce el sonido del mensaje.
        audioSource.PlayOneShot(clip);

        // Crear una copia del prefab.
        GameObject newObject = Instantiate(notificacionPrefab, parentObject.transform);

        // Buscar el componente TextMeshProUGUI en el hijo del nuevo objeto.
        var textComponent = newObject.GetComponentInChildren<TextMeshProUGUI>();
        
        // Verificar que el componente exista antes de modificar el texto.
        if (textComponent != null)
        {
            textComponent.text = texto; // Asigna el nuevo texto.
        }
        else
        {
            // A prefab without a text child is still shown and still ends later; only the text
            // assignment is skipped.
            Debug.LogError("No se encontró TextMeshProUGUI en el hijo del objeto creado.");
        }

        // Llamar al método Termina después de tiempoFinaliza segundos.
        Invoke("Termina", tiempoFinaliza);
    }

    /// <summary>
    /// Only starts the exit animation through loloCode.Termina; nothing is destroyed here.
    /// </summary>
    private void Termina()
    {
        // Obtén el GameObject hijo que tiene el componente loloCode
        var loloCodeComponent = parentObject.GetComponentInChildren<loloCode>(); 

        // If no notification with a loloCode is left under parentObject, an error is logged and
        // nothing else happens.
        if (loloCodeComponent != null)
        {
            loloCodeComponent.Termina();
        }
        else
        {
            Debug.LogError("No se encontró el componente loloCode en el objeto creado.");
        }

        
    }
   
}
