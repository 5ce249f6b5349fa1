/*
 * Sits on each notification: Termina plays its sale exit animation and Destruir destroys the
 * notification; Start replaces any assigned Animator with this object's own.
 */
using UnityEngine;

public class loloCode : MonoBehaviour
{
    public Animator loloAnimacion;

    public void Start()
    {
        loloAnimacion = GetComponent<Animator>();
    }

    public void Termina()
    {
        loloAnimacion.Play("sale");
    }

    public void Destruir()
    {
        Destroy(gameObject);
    }
}
