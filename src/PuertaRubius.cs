using UnityEngine;

/// <summary>
/// Exit door opened by LlaveRubius; clicking it then fades out into the ending scene once.
/// </summary>
public class PuertaRubius : MonoBehaviour
{
    public bool abierto;
    public FadeInOut fade;
    public string escena;

    bool unaVez;

    /// <summary>
    /// Called on every physics step the button is held, so unaVez starts the fade only once.
    /// </summary>
    public void RubiusEnding()
    {
        if (!unaVez)
        {
            fade.entraEscena = escena;
            fade.FadeOut();
            unaVez = true;
        }
    }
}
