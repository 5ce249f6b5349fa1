using UnityEngine;

/// <summary>
/// A mole of the whack-a-mole; Muerte plays its death and removes it shortly after.
/// </summary>
public class TopoEnemy : MonoBehaviour
{
    public bool unaVez;
    public Animator animator;
    public AudioSource audioSource;
    public AudioClip clipMuerte;
    public float retraso = 0.5f;

    public void Muerte()
    {
        if (animator != null)
        {
            animator.Play("topo_muerte");
        }
        if (audioSource != null)
        {
            audioSource.PlayOneShot(clipMuerte);
        }
        Destroy(gameObject, retraso);
    }
}
