/*
 * Removes its own GameObject from the scene whenever Destruir is called.
 */
using UnityEngine;

public class DestruirPorAnimacion : MonoBehaviour
{
    public void Destruir()
    {
        Destroy(gameObject);
    }
}
