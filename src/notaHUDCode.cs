using UnityEngine;
using UnityEngine.iOS;

/// <summary>
/// Slides the note HUD in and out through the Animator's "nota" bool.
/// </summary>
public class notaHUDCode : MonoBehaviour
{
    private Animator animacion;
    public GameObject notaHUD;

    void Start()
    {
        animacion = GetComponent<Animator>();
    }

    public void RegresarNota(){
        if (animacion != null) // Verifica que el Animator no sea nulo
        {
            animacion.SetBool("nota", false);
        }
    }
    public void EntraNota(){
       if (animacion != null) // Verifica que el Animator no sea nulo
        {
            animacion.SetBool("nota", true);
        } 
    }
    /// <summary>
    /// Hides the HUD object outright, not through the animation.
    /// </summary>
    public void CierraNota()
    {
        notaHUD.SetActive(false);
    }
}
