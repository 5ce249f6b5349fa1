using System.Collections;
using UnityEngine;

/// <summary>
/// While active, puts a mole out at this spot after a random wait, again and again; the limits
/// are read at each wait, so HudPuzzleTOPO can speed it up.
/// </summary>
public class InstanciadorConRetrasoAleatorio : MonoBehaviour
{
    public GameObject topoPrefab;
    public float tiempoDeEsperaMin = 5f;
    public float tiempoDeEsperaMax = 30f;

    void OnEnable()
    {
        StartCoroutine(Instanciar());
    }

    IEnumerator Instanciar()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(tiempoDeEsperaMin, tiempoDeEsperaMax));
            Instantiate(topoPrefab, transform.position, transform.rotation);
        }
    }

    public void cancelarSpawn()
    {
        StopAllCoroutines();
    }
}
