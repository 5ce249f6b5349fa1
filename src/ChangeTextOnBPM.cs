/*
 * Cycles a TextMeshPro label, and an optional image, through parallel arrays in time with a fixed
 * tempo, and shows or hides a video panel on request. Start turns BPM into seconds per beat.
 * Update then counts beats from the time since the level loaded. Every second beat restarts the
 * "ritmoTexto" animation, and every eighth beat moves to the next entry. CambiarTextPos and
 * VolverTextPos are public switches that play or stop the video and move the label out of its way.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ChangeTextOnBPM : MonoBehaviour
{
    public TextMeshProUGUI textMeshProUGUI;
    public string[] textStrings; // Aray de cadenas de texto

    public float beatsPerMinute = 120f; // BPM de la música
    private float beatInterval;
    private int beatCounter;

    private int currentIndex;
    public Animator anim;
    public Image imagen;
    public Sprite[] imagenStrings;
    public RectTransform rectTexto;
    public GameObject videoImg;
    public UnityEngine.Video.VideoPlayer videoPlayer;

    private void Start()
    {
        
        if (videoImg != null)
        {
            videoImg.SetActive(false);
        }

        // Seconds per beat, for example 120 BPM gives 60 / 120 = 0.5 s. A BPM of zero gives an
        // infinite interval.
        beatInterval = 60.0f / beatsPerMinute;
    }

    /// <summary>
    /// Plays the video, shows its panel and drops the label 228 units below its anchor.
    /// VolverTextPos undoes all three.
    /// </summary>
    public void CambiarTextPos(){
        videoPlayer.Play();
        videoImg.SetActive(true);
        rectTexto.anchoredPosition = new Vector2(0,-228);
    }
    public void VolverTextPos(){
        videoPlayer.Stop();
        videoImg.SetActive(false);
        rectTexto.anchoredPosition = new Vector2(0, 0);
    }

    private void Update()
    {

        // A beat counts on the frame whose elapsed time has just passed a multiple of the
        // interval, because the remainder is then smaller than one frame. With an interval of 0.5
        // s, a frame at 1.01 s and a deltaTime of 0.016, the remainder is 0.01, so the beat
        // counts.
        if (Time.timeSinceLevelLoad % beatInterval < Time.deltaTime)
        {
            beatCounter++;


            // At 120 BPM this restarts the animation once per second.
            if (beatCounter % 2 == 0)
            {
               
                if (anim != null)
                {
                    anim.Play("ritmoTexto", 0, 0f); // El último parámetro "0f" indica que la animación comenzará desde el principio.
                }

            }

            if (beatCounter % 8 == 0)
            {

                // At 120 BPM the entry changes every 4 s, wrapping back to index 0 after the last.
                // textStrings needs at least one entry for this modulo.
                currentIndex = (currentIndex + 1) % textStrings.Length;
                UpdateText();

            }
        }
    }

    private void UpdateText()

    {
        
        
        if (imagen != null)
        {
            // Uses the same index as the text, so imagenStrings must be at least as long as
            // textStrings.
            imagen.sprite = imagenStrings[currentIndex];
        }
        textMeshProUGUI.text = textStrings[currentIndex];
        
    }
}
