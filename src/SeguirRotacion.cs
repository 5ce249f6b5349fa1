using UnityEngine;

/// <summary>
/// Copies the target's position outright but eases its rotation, so the follower can lag in angle
/// while staying in place.
/// </summary>
public class SeguirRotacion : MonoBehaviour
{
    public Transform objetoAseguir; // Referencia al transform del objeto a seguir
    public float velocidadRotacion = 5f; // Velocidad de interpolación de rotación

    void FixedUpdate()
    {
        if (objetoAseguir != null)
        {
            // Interpolar suavemente la rotación
            Quaternion rotacionObjetivo = objetoAseguir.rotation;
            // Lerp factor is speed times the step; at 5 and a 0.02 s fixed step it closes 10% of
            // the gap each physics tick.
            transform.rotation = Quaternion.Lerp(transform.rotation, rotacionObjetivo, velocidadRotacion * Time.deltaTime);
            transform.position = objetoAseguir.position;
        }
    }
}
