/*
 * Spawns the bullet prefab at the vientoPos point with this object's rotation. It then gives the
 * bullet's Rigidbody a velocity of velocidadBala along this object's forward axis.
 */
using UnityEngine;

public class DisparadorBala : MonoBehaviour
{
    public float velocidadBala = 10f;
    public GameObject prefabBala;
    public GameObject vientoPos;

    public void DispararBala()
    {
        GameObject bala = Instantiate(prefabBala, vientoPos.transform.position, transform.rotation);
        Rigidbody rbBala = bala.GetComponent<Rigidbody>();

        if (rbBala != null)
        {
            rbBala.velocity = transform.forward * velocidadBala;
        }
        else
        {
            // The bullet has already been spawned at this point and stays in the scene without a
            // velocity.
            Debug.LogError("El prefab de la bala no tiene un componente Rigidbody.");
        }
    }
}
