/*
 * Loads the scene named in cargarEscena the first time a Player-tagged collider stays inside this
 * trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ColisionSaltaEscena : MonoBehaviour
{

    public string cargarEscena;

    private bool unaVez;
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") && !unaVez)
        {
            SceneManager.LoadScene(cargarEscena);
            unaVez = true;
        }
    }
}
