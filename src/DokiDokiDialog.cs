/*
 * Runs a timed dialogue scene. After an opening delay it shows a character and a three-line text
 * box, and Space advances to the next LineasDialogo in the current group once an animation event
 * has marked the line skippable. Flags on each line start side effects: a silence that jumps to a
 * random group, a jump animation, a full-screen video, a glitch interlude, a nameless box sprite
 * or a fade-out. Every advance also checks for a file beside the game data, and if it is missing,
 * the scene switches once to group 11 with a death song and animation. Groups 1 to 10 are drawn at
 * random, with no repeats until all ten have been used.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Application = UnityEngine.Application;
using Debug = UnityEngine.Debug;

/// <summary>
/// Serializable so the nested lists can be edited in the Inspector; each group is one run of lines
/// that Siguiente walks through by index.
/// </summary>
[System.Serializable]
public class GrupoLineasDialogo
{
    public List<LineasDialogo> lineasDialogo;
}

/// <summary>
/// One dialogue step, holding three text rows, an expression sprite, and flags that Siguiente reads
/// to trigger that step's side effects.
/// </summary>
[System.Serializable]
public class LineasDialogo
{
    public string linea1;
    public string linea2;
    public string linea3;
    [SerializeField]
    public Sprite Expresion;
    public bool isSilencio;
    public bool Brinco;
    public bool Video;
    public bool SinNombre;
    public bool BorraNicki;
    public bool Glitch;
    public bool Muerte;
}
public class DokiDokiDialog : MonoBehaviour
{

    /// <summary>
    /// The outer list is chosen by indexGrupo and the inner list by index.
    /// </summary>
    public List<GrupoLineasDialogo> lineasDialogo;
    public TextMeshProUGUI texto1;
    public TextMeshProUGUI texto2;
    public TextMeshProUGUI texto3;
    [SerializeField]
    int index = 0;
    public Animator dialogoAnim;
    public Image monikaImagen;
    /// <summary>
    /// Pool of group numbers not yet drawn by indexGrupoRandom; it is refilled with 1 to 10 when it
    /// empties.
    /// </summary>
    public List<int> ValoresGrupoIndexDisponibles = new List<int>(); // Lista para almacenar los enteros
    public GameObject Monika;
    public GameObject Dialogo;
    public AudioSource audioSource;
    public AudioClip glitch;
    public AudioClip monikaMuerte;
    public AudioClip monikaMuerteCancion;
    public VideoPlayer videoPlayer;
    public int indexGrupo = 0;
    public Animator monikaAnim;
    public GameObject NickiText;
    [SerializeField]
    bool esSalteable = false;
    public Image imagenDialog;
    public Sprite SpriteDialogNone;
    public Sprite SpriteDialogMonika;
    public Sprite defaultExpresion;
    public GameObject videoObj;
    [SerializeField]
    public GameObject transicion;
    /// <summary>
    /// True while a video plays. During that time Update uses Space to seek to the end of the clip
    /// instead of advancing the dialogue.
    /// </summary>
    bool videoOn = false;
    /// <summary>
    /// Limits ChauMonika's music and group switch to one run, and afterwards stops Siguiente from
    /// disabling monikaAnim.
    /// </summary>
    bool MuerteUnaVez = false;
    /// <summary>
    /// Makes the fade-out in Transicion happen at most once.
    /// </summary>
    bool transicionUnaVez = false;
    public FadeInOut fade;
    public AudioClip clipTransicion;
    void Start()
    {
        PlayerPrefs.SetInt("monikaUnlock", 1);
        // This call still removes one number from the pool, even though indexGrupo is set to 0
        // just after, so the scene always opens on group 0.
        indexGrupoRandom();
        indexGrupo = 0;
        index = 0;
        StartCoroutine(Evento());
    }
    public void Linea(int numero)
    {
        // Jumps to the start of the given group and replays the whole Evento intro, including its
        // 8 seconds of waits.
        indexGrupo = numero;
        index = 0;
        StartCoroutine(Evento());
    }
    void Verif()
    {
        // Called at the start of every Siguiente. While the file is absent, ChauMonika runs on
        // each advance, but only its PlayerPrefs write repeats after the first time.
        string filePath = Application.dataPath + "/monika.chr";

        if (System.IO.File.Exists(filePath))
        {
            UnityEngine.Debug.Log("existe");
        }
        else
        {
            ChauMonika();
            UnityEngine.Debug.Log("no existe");
        }
    }

    void ChauMonika()
    {
        // This reset runs on every call, outside the once-only guard.
        PlayerPrefs.SetInt("moneda7", 0);
        if (MuerteUnaVez == false)
        {
            audioSource.clip = monikaMuerteCancion;
            audioSource.Play();
            audioSource.PlayOneShot(monikaMuerte);
            // Siguiente increments index right after Verif returns, so element 1 of group 11 is
            // the next line shown.
            indexGrupo = 11;
            index = 0;
            MuerteUnaVez = true;
        }
    }
    IEnumerator Evento()
    {

        // Staggered reveal: the transition object is removed at 2 s, the character appears at 5 s,
        // and the box and first line appear at 8 s.
        yield return new WaitForSeconds(2);
        Destroy(transicion);
        yield return new WaitForSeconds(3);
        Monika.SetActive(true);
        yield return new WaitForSeconds(3);
        Dialogo.SetActive(true);
        Siguiente();
    }
    IEnumerator Silencio()
    {
        // Hides the box for 6 seconds, then continues from the start of a newly drawn random
        // group.
        monikaImagen.sprite = defaultExpresion;
        Dialogo.SetActive(false);
        yield return new WaitForSeconds(6);
        indexGrupoRandom();
        index = 0;
        Dialogo.SetActive(true);
        Siguiente();
    }
    public void indexGrupoRandom()
    {

        // Ahora, si se vacía la lista, vuelve a llenarla con los valores del 1 al 10.
        if (ValoresGrupoIndexDisponibles.Count == 0)
        {
            // Example: after ten draws the pool is empty, so it refills with 1 to 10 and the next
            // draw can pick any of them again.
            for (int i = 1; i <= 10; i++)
            {
                ValoresGrupoIndexDisponibles.Add(i); // Reinicia la lista si es necesario
            }
        }

        // Selecciona y elimina aleatoriamente un valor de la lista
        if (ValoresGrupoIndexDisponibles.Count > 0)
        {
            // The int overload of Random.Range excludes its maximum, so with three values left
            // randomIndex is 0, 1 or 2.
            int randomIndex = Random.Range(0, ValoresGrupoIndexDisponibles.Count);
            int valorSeleccionado = ValoresGrupoIndexDisponibles[randomIndex];

            // Elimina el valor seleccionado de la lista
            ValoresGrupoIndexDisponibles.RemoveAt(randomIndex);

            Debug.Log("Se seleccionó y eliminó aleatoriamente el valor " + valorSeleccionado);
            indexGrupo = valorSeleccionado;
        }
        else
        {
            Debug.Log("La lista ValoresGrupoIndexDisponibles está vacía.");
        }
    }
    /// <summary>
    /// The end handler is added on every call and takes itself off in OnVideoEnd, so each end calls
    /// Siguiente once.
    /// </summary>
    IEnumerator Video()
    {

        videoOn = true;
        // The volume drop to 0.1 is undone in OnVideoEnd.
        audioSource.volume = 0.1f;
        videoObj.SetActive(true);
        videoPlayer.loopPointReached += OnVideoEnd;
            Dialogo.SetActive(false);
            Monika.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        // Playback starts half a second after the video object is shown and the dialogue and
        // character are hidden.
        videoPlayer.Play();
    }
    IEnumerator NickiNicole()
    {
        // Glitch interlude of about 7.25 seconds (2.3 + 4.6 + 0.35). The box is hidden, NickiText
        // is shown for 4.6 s, and then the dialogue resumes with the next line.
        monikaAnim.enabled = true;
        monikaAnim.Play("glitch");
        audioSource.PlayOneShot(glitch);
        Dialogo.SetActive(false);
        yield return new WaitForSeconds(2.3f);
        NickiText.SetActive(true);
        yield return new WaitForSeconds(4.6f);
        NickiText.SetActive(false);
        yield return new WaitForSeconds(0.35f);
        Dialogo.SetActive(true);
        monikaAnim.enabled = false;
        Siguiente();
    }
    void OnVideoEnd(VideoPlayer vp)
    {
        videoPlayer.loopPointReached -= OnVideoEnd;
        // Restores everything Video changed, including volume 1 and videoOn, before advancing, so
        // Update returns to normal Space handling.
        videoOn = false;
        videoObj.SetActive(false);
        Dialogo.SetActive(true);
        Monika.SetActive(true);
        audioSource.volume = 1f;
        Siguiente();
    }
    public void Update()
    {
        if(videoOn == false)
        {
            // Space advances only while a later line exists in the group. With 5 lines, index 3
            // can advance to 4, but index 4 cannot.
            if (Input.GetKeyDown(KeyCode.Space) && index < lineasDialogo[indexGrupo].lineasDialogo.Count - 1)
            {
                if (esSalteable)
                {
                    // Restarts the box animation from its beginning for the new line.
                    dialogoAnim.Play("dialogAnim", 0, 0f);
                    Siguiente();
                }
                else
                {
                    // Not yet skippable, so the animation jumps to its end (normalized time 1)
                    // instead of advancing.
                    dialogoAnim.Play("dialogAnim", 0, 1f);
                }

            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Seeks the video to its full length to skip it.
                videoPlayer.time = videoPlayer.clip.length;
            }
        }
       
    }

    private void Siguiente()
    {
        // Verif may switch to group 11 and reset index before the increment below.
        Verif();
        index++;
        // Group 11 plays the death animation instead of setting a per-line expression sprite.
        if(indexGrupo < 11)
        {
            monikaImagen.sprite = lineasDialogo[indexGrupo].lineasDialogo[index].Expresion;
        }
        else
        {
            monikaAnim.enabled = true;
            monikaAnim.Play("muerte", 0, 0f);
        }
        if (lineasDialogo[indexGrupo].lineasDialogo[index].isSilencio)
        {
            StartCoroutine(Silencio());
        }
        if (lineasDialogo[indexGrupo].lineasDialogo[index].Brinco)
        {
            monikaAnim.enabled = true;
            monikaAnim.Play("brinco", 0);
        }
        else
        {
            // After the death switch monikaAnim stays enabled, so the death animation keeps
            // playing.
            if (MuerteUnaVez == false)
            {
                monikaAnim.enabled = false;
            }
        }
        if (lineasDialogo[indexGrupo].lineasDialogo[index].Video)
        {
            StartCoroutine(Video());
        }
        if (lineasDialogo[indexGrupo].lineasDialogo[index].SinNombre)
        {
            imagenDialog.sprite = SpriteDialogNone;
        }
        else
        {
            imagenDialog.sprite = SpriteDialogMonika;
        }
        if(lineasDialogo[indexGrupo].lineasDialogo[index].BorraNicki)
        {
            StartCoroutine(NickiNicole());
        }
        if (lineasDialogo[indexGrupo].lineasDialogo[index].Muerte)
        {
            // Starts the fade-out, which loads fade.entraEscena at its end when that name is set.
            Transicion();
        }
        texto1.text = lineasDialogo[indexGrupo].lineasDialogo[index].linea1;
        texto2.text = lineasDialogo[indexGrupo].lineasDialogo[index].linea2;
        texto3.text = lineasDialogo[indexGrupo].lineasDialogo[index].linea3;
        // Each new line must wait for Salteable again before Space can advance it.
        esSalteable = false;
    }

    void Transicion()
    {
        if (transicionUnaVez== false)
        {
            audioSource.PlayOneShot(clipTransicion);
            fade.FadeOut();
            transicionUnaVez = true;
        }
    }


    public void Salteable()
    {
        esSalteable = true;
    }
}
