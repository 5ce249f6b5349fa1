/*
 * Calls saltearDeliveryEscena on the assigned component each time Space is pressed.
 */
using UnityEngine;

public class DeliverySalteoBugFixer : MonoBehaviour
{
    public saltearCinematicas saltearCinematicas;

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space)){
            saltearCinematicas.saltearDeliveryEscena();
        }
    }
}
