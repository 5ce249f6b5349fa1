/*
 * Starts fade transitions on fad: Fuera sets the scene to enter and fades out, with EsEfecto
 * taking precedence over introPersecucion and Loading as the default; Entra only fades in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class funcionesTransicion : MonoBehaviour
{
    public FadeInOut fad;
    public bool EsEfecto;
    public bool introPersecucion;

    public void Fuera()
    {
        if (EsEfecto)
        {
            fad.entraEscena = "";
        }
        else if (introPersecucion)
        {
            fad.entraEscena = "EscenaPersecucion";
        }
        else
        {
            fad.entraEscena = "Loading";
        }
        fad.FadeOut();
    }

    public void Entra()
    {
        fad.FadeIn();
    }

}
