using UnityEngine;

/// <summary>
/// Starts and stops the Red Ball arcade music.
/// </summary>
public class AudioRedBall : MonoBehaviour
{
    public AudioSource musica;

    public void SuenaMusica()
    {
        musica.Play();
    }

    public void ParaMusica()
    {
        musica.Stop();
    }
}
