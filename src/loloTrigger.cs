/*
 * Starts lolo's agusbobTexto sequence once, when the Player stays in this trigger while ganaste7
 * is set.
 */
using UnityEngine;

public class loloTrigger : MonoBehaviour
{
    public lolo loloo;
    bool unaVez;
    public bool ganaste7;

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") && !unaVez && ganaste7)
        {
            // The coroutine runs on this component, so disabling or destroying this object stops
            // the sequence.
            StartCoroutine(loloo.agusbobTexto());
            unaVez = true;
        }
    }
}
