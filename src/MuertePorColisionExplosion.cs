/*
 * A deadly trigger volume: for as long as a Player-tagged collider stays inside, it loads the
 * GameOver scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using static UnityEngine.EventSystems.EventTrigger;

public class MuertePorColisionExplosion : MonoBehaviour
{
    public bool explosion = true;

    void Start()
    {
        if(explosion){
            StartCoroutine(destruirEfecto());
        }
    }

    /// <summary>
    /// With explosion set, the trigger is live for only 0.5 seconds. Its collider is then disabled,
    /// and the object is destroyed 6 seconds later, 6.5 seconds after Start.
    /// </summary>
    public IEnumerator destruirEfecto(){
        yield return new WaitForSeconds(0.5f);
        GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(6f);
        Destroy(gameObject);
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            SceneManager.LoadScene("GameOver");
        }
    }
}
