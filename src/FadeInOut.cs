/*
 * Fades the alpha of the Image on this object: FadeIn goes from opaque to clear, and FadeOut goes
 * from clear to opaque and then loads entraEscena when it is not empty. Each fade lerps alpha over
 * fadeDuration seconds, one step per frame, and then forces the end value. While isFading is true,
 * Update raises the optional canvas to sorting order 800 so the overlay draws above lower-ordered
 * canvases, and sets it back to 0 afterwards.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FadeInOut : MonoBehaviour
{
    public float fadeDuration = 1f;
    public string entraEscena;
    public bool isFading;
    public bool fadeinStart;
    private Image image;
    public Canvas canvas;
    public void Update()
    {
        if (canvas != null)
        {
            if (isFading == true)
            {
                canvas.sortingOrder = 800;
            }
            else
            {
                canvas.sortingOrder = 0;
            }
        }
    }

    private void Start()
    {
        
        // The image is cached here, so FadeIn and FadeOut rely on Start having run first.
        image = GetComponent<Image>();
        if (fadeinStart == true)
        {
            StartCoroutine(FadeInCoroutine());
        }
    }

    public void FadeIn()
    {
        StartCoroutine(FadeInCoroutine());
    }

    public void FadeOut()
    {
        StartCoroutine(FadeOutCoroutine());
    }

    IEnumerator FadeInCoroutine()
    {
        isFading = true;
        Color color = image.color;
        float timer = 0f;

        while (timer < fadeDuration)
        {
            timer += Time.deltaTime;
            // Example: with fadeDuration 1 and timer 0.25, alpha is 0.75.
            color.a = Mathf.Lerp(1f, 0f, timer / fadeDuration);
            image.color = color;
            yield return null;
        }

        color.a = 0f;
        image.color = color;
        isFading= false;
    }

    IEnumerator FadeOutCoroutine()
    {
        isFading = true;
        Color color = image.color;
        float timer = 0f;

        while (timer < fadeDuration)
        {
            timer += Time.deltaTime;
            color.a = Mathf.Lerp(0f, 1f, timer / fadeDuration);
            image.color = color;
            yield return null;
        }

        color.a = 1f;
        image.color = color;
        // An empty entraEscena keeps the current scene.
        if(entraEscena != "")
        {
            SceneManager.LoadScene(entraEscena);
        }
        isFading = false;
    }
}
