/*
 * Plays the door's puerta_abierta animation on the first call only; later calls do nothing.
 */
using UnityEngine;

public class ObjetoLector : MonoBehaviour
{
    public Animator puerta;
    public bool unaVez;

    public void AbrirPuerta()
    {
        if(!unaVez){
            puerta.Play("puerta_abierta");
            unaVez = true;
        }
        
    }
}
