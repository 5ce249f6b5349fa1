/*
 * Tracks whether the player is inside this trigger for GrannyDetector and RandomSoundPlayer. It
 * unmutes pasosSonido while any collider stays in it and mutes it only when the player leaves.
 * With donRamon set, it counts stay time and activates donRamonObj once that passes 240 s.
 */
using UnityEngine;

public class GrannyTeEscucha : MonoBehaviour
{
    public bool EnSala=false;
    public AudioSource pasosSonido;
    public bool donRamon = false;
    public float donRamonVar;
    public GameObject donRamonObj;

    public void OnTriggerStay(Collider other)
    {
        // Only the player sets EnSala; OnTriggerExit clears it when the player leaves.
        if (other.CompareTag("Player"))
        {
            EnSala = true;
        }

        if(pasosSonido != null)
        {
           pasosSonido.volume = 1;
        }

        if (donRamon && donRamonVar < 241)
        {
            donRamonVar += Time.deltaTime;
        }

        if (donRamonVar > 240)
        {
            donRamonObj.SetActive(true);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            EnSala = false;
            if (pasosSonido != null)
            {
                pasosSonido.volume = 0;
            }
        }
    }
}
