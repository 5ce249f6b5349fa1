using UnityEngine;

/// <summary>
/// A door that opens once through its Animator; a Locked or lockTablon door stays shut.
/// </summary>
public class PuertaObject : MonoBehaviour
{
    public Animator animator;
    public AudioSource audioSource;
    public bool puertaAbierta;
    public bool Locked;
    public bool lockTablon;

    /// <summary>
    /// Called on every physics step the button is held, so an open door ignores repeats; a key
    /// first clears Locked, and the next step of the same click opens the door.
    /// </summary>
    public void Abrir()
    {
        if (puertaAbierta || Locked || lockTablon)
        {
            return;
        }
        animator.Play("puerta_abierta");
        if (audioSource != null)
        {
            audioSource.Play();
        }
        puertaAbierta = true;
    }

    public void AbrirSinPiedad()
    {
        Locked = false;
        lockTablon = false;
        Abrir();
    }
}
