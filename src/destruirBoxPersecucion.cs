/*
 * Shows short timed hints in a dialogue box and can remove its own object after five seconds. With
 * TextoBoxPersecucion set, Start destroys the object 5 s later. Each of the two public start
 * methods runs a routine that waits 2 s, plays audioClip, sets its hint text, shows dialogoObj for
 * 5 s and then hides it.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class destruirBoxPersecucion : MonoBehaviour
{
    public bool TextoBoxPersecucion = true;
    public AudioSource audioSource;
    public AudioClip audioClip;
    public TextMeshProUGUI textMeshProUGUI;
    public GameObject dialogoObj;

    void Start()
    {
        if (TextoBoxPersecucion == true)
        {
            StartCoroutine(borrarGameObject());
        }
    }

    IEnumerator borrarGameObject()
    {
        yield return new WaitForSeconds(5);
        // Any hint routine still running on this object stops when the object is destroyed.
        Destroy(gameObject);
    }

    public void introBanaStart()
    {
        StartCoroutine(introBana());
    }
    public void pedidosYaStart()
    {
        StartCoroutine(pedidosYa());
    }

    public IEnumerator introBana()
    {
        yield return new WaitForSeconds(2);
        audioSource.PlayOneShot(audioClip);
        textMeshProUGUI.text = "Ve a la cocina.\r\nUsá [WASD] para moverte.";
        dialogoObj.SetActive(true);
        yield return new WaitForSeconds(5);
        dialogoObj.SetActive(false);
    }
    public IEnumerator pedidosYa()
    {
        yield return new WaitForSeconds(2);
        audioSource.PlayOneShot(audioClip);
        textMeshProUGUI.text = "Oh parece que tocaron la puerta... Andá a ver.";
        dialogoObj.SetActive(true);
        yield return new WaitForSeconds(5);
        dialogoObj.SetActive(false);
    }
}
