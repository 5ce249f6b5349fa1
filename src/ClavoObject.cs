/*
 * Pulls one nail: plays its drop sound, hands it to physics, reports numeroClavo to the plank and
 * marks it used.
 */
using UnityEngine;
using TMPro;

public class ClavoObject : MonoBehaviour
{
    public Tablon tablon;
    public Rigidbody rigidbody3d;
    public int numeroClavo;

    public bool unaVez;

    public AudioSource audioSource;
    public AudioClip clavoDrop;

    public void clavo()
    {

        audioSource.PlayOneShot(clavoDrop);
        rigidbody3d.isKinematic = false;
        tablon.clavoDone(numeroClavo);
        unaVez = true;
    }

}
