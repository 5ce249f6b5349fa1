/*
 * Loads the credits cutscene scene as soon as an object tagged "Player" stays inside this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditosTrigger : MonoBehaviour
{
 
    private void OnTriggerStay(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            SceneManager.LoadScene("CinematicaCreditos");
        }

    }
}
