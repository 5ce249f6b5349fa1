using UnityEngine;

/// <summary>
/// Hides the player under the bed with control off; E puts them back where they were.
/// </summary>
public class CamaObject : MonoBehaviour
{
    public GameObject jugador;
    public CharacterController characterController;
    public SC_FPSController fps;
    public Transform escondite;
    public bool escondido;

    Vector3 posicionAnterior;
    Quaternion rotacionAnterior;

    void Update()
    {
        if (escondido && Input.GetKeyDown(KeyCode.E))
        {
            Mover(posicionAnterior, rotacionAnterior);
            fps.quieto = false;
            fps.canMove = true;
            escondido = false;
        }
    }

    public void Esconderse()
    {
        posicionAnterior = jugador.transform.position;
        rotacionAnterior = jugador.transform.rotation;
        Mover(escondite.position, escondite.rotation);
        fps.quieto = true;
        fps.canMove = false;
        escondido = true;
    }

    /// <summary>
    /// The controller is off during the move so it does not put back its old position.
    /// </summary>
    void Mover(Vector3 posicion, Quaternion rotacion)
    {
        characterController.enabled = false;
        jugador.transform.position = posicion;
        jugador.transform.rotation = rotacion;
        characterController.enabled = true;
    }
}
