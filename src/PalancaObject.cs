/*
 * Sets the linked GrannyAI's tiempoMaximo to 3 and removes the lever object.
 */
using UnityEngine;

public class PalancaObject : MonoBehaviour
{
    public GameObject palanca;
    public GrannyAI agusbob;

    public void destruir()
    {
        agusbob.tiempoMaximo = 3;
        Destroy(palanca);
    }
}
