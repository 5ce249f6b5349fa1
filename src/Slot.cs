using System.Collections;
using UnityEngine;

/// <summary>
/// Slot machine: a spin costs 50 of the mole money and always lands on 777, which gives the SUBE
/// card.
/// </summary>
public class Slot : MonoBehaviour
{
    public bool unaVez;
    public bool puedeGirar;
    public HudPuzzleTOPO hudPuzzleTOPO;
    public CollisionTrigger jugador;
    public lolo loloo;
    public loloTrigger loloTrigger;
    public Animator animator;
    public AudioSource audioSource;
    public AudioClip sonidoGiro;
    public float tiempoGiro = 3f;

    void Update()
    {
        puedeGirar = hudPuzzleTOPO.plata >= 50;
    }

    /// <summary>
    /// CollisionTrigger sets unaVez before starting this, so there is only one spin.
    /// </summary>
    public IEnumerator SlotChin()
    {
        hudPuzzleTOPO.plata -= 50;
        if (audioSource != null)
        {
            audioSource.PlayOneShot(sonidoGiro);
        }
        if (animator != null)
        {
            // The spin animation ends showing 777.
            animator.Play("slot_777");
        }
        yield return new WaitForSeconds(tiempoGiro);

        jugador.hasKey = true;
        jugador.tipoLlave = "sube";
        StartCoroutine(loloo.lolo777());
        loloTrigger.ganaste7 = true;
    }
}
