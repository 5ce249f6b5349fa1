using UnityEngine;

/// <summary>
/// Wardrobe door driven by its Animator; calls during the animation are ignored so a held click
/// changes it only once.
/// </summary>
public class ArmarioObject : MonoBehaviour
{
    public Animator animator;
    public bool abierto;
    public bool lockeado;
    public float duracion = 1f;

    float espera;

    void Update()
    {
        if (espera > 0)
        {
            espera -= Time.deltaTime;
        }
    }

    public void Abrir()
    {
        if (!abierto && !lockeado && espera <= 0)
        {
            animator.Play("armario_abrir");
            abierto = true;
            espera = duracion;
        }
    }

    public void Cerrar()
    {
        if (abierto && !lockeado && espera <= 0)
        {
            animator.Play("armario_cerrar");
            abierto = false;
            espera = duracion;
        }
    }
}
