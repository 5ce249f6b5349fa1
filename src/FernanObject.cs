/*
 * Picks five random digits at Start and reveals them one by one after a start-up sequence.
 * FernanInicio activates granny and plays the start-up sound, switches the sprite after 2.5 s,
 * plays the greeting 0.5 s later, and after another 8.5 s starts d. d shows each digit with a
 * click for 1.5 s, blanks the text for 1 s between digits, and sets Repeticion after a final 2.5 s
 * pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FernanObject : MonoBehaviour
{
    public int[] Numeros;
    public AudioSource fernanAudioDentroBana;
    public AudioSource fernanVoz;
    public SpriteRenderer sprite;
    public AudioClip startUp;
    public AudioClip Hola;
    public AudioClip click;
    public Sprite sprite1;
    public Sprite sprite2;
    public TMPro.TextMeshPro textoNumero;
    public bool unaVez = false;
    public bool Repeticion = false;
    public GameObject granny;
    
    public void Start()
    {
        // The int overload of Random.Range excludes its maximum, so each digit is 0 to 8; Numeros
        // must hold at least five elements.
        Numeros[0] = Random.Range(0, 9);
        Numeros[1] = Random.Range(0, 9);
        Numeros[2] = Random.Range(0, 9);
        Numeros[3] = Random.Range(0, 9);
        Numeros[4] = Random.Range(0, 9);
    }
    
    public IEnumerator FernanInicio()
    {
        granny.SetActive(true);
        fernanAudioDentroBana.PlayOneShot(startUp);
        yield return new WaitForSeconds(2.5f);
        sprite.sprite = sprite2;
        yield return new WaitForSeconds(0.5f);
        fernanVoz.PlayOneShot(Hola);
        yield return new WaitForSeconds(8.5f);
        // The digit sequence begins 11.5 s after FernanInicio starts (2.5 + 0.5 + 8.5).
        StartCoroutine(d());
    }

    public IEnumerator d()
    {
        fernanAudioDentroBana.PlayOneShot(click);
        textoNumero.text = Numeros[0].ToString();

        yield return new WaitForSeconds(1.5f);
        textoNumero.text = "";
        yield return new WaitForSeconds(1);
        fernanAudioDentroBana.PlayOneShot(click);
        textoNumero.text = Numeros[1].ToString();

        yield return new WaitForSeconds(1.5f);
        textoNumero.text = "";
        yield return new WaitForSeconds(1);
        fernanAudioDentroBana.PlayOneShot(click);
        textoNumero.text = Numeros[2].ToString();

        yield return new WaitForSeconds(1.5f);
        textoNumero.text = "";
        yield return new WaitForSeconds(1);
        fernanAudioDentroBana.PlayOneShot(click);
        textoNumero.text = Numeros[3].ToString();

        yield return new WaitForSeconds(1.5f);
        textoNumero.text = "";
        yield return new WaitForSeconds(1);
        fernanAudioDentroBana.PlayOneShot(click);
        textoNumero.text = Numeros[4].ToString();
        yield return new WaitForSeconds(1.5f);
        textoNumero.text = "";
        yield return new WaitForSeconds(2.5f);
        // d takes 14 s in all: four digit cycles of 2.5 s each, then 1.5 s for the last digit and
        // a 2.5 s pause.
        Repeticion = true;
    }
}
