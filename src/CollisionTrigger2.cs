/*
 * Each physics step, casts a ray forward from this object and turns the tag of whatever it hits
 * into an on-screen prompt and an action. The prompt text and deli.delivery are reset on every hit
 * and every miss. Only the case for the hit tag writes them again, so they describe the current
 * target alone. Clicks are polled with Input.GetMouseButton, which stays true while the button is
 * held. Any action therefore repeats on each step for as long as the player holds the button and
 * keeps aiming at the object.
 */
using UnityEngine;
using TMPro;


public class CollisionTrigger2 : MonoBehaviour
{
    public float raycastDistance = 10f;
    public TextMeshProUGUI textMeshPro;
    public LayerMask obstacleLayer;
    public CinematicaDelivery deli;
   /// <summary>
   /// Set from outside; it enables the "puertaMomo" case below.
   /// </summary>
   public bool ringRing;

    void FixedUpdate()
    {

        Ray ray = new Ray(transform.position, transform.forward);

        // The ~ inverts the mask, so the ray hits every layer except those in obstacleLayer. Hits
        // from obstacleLayer are ignored, and nothing is blocked by them.
        if (Physics.Raycast(ray, out RaycastHit hit, raycastDistance, ~obstacleLayer))
        {
            Debug.DrawRay(ray.origin, ray.direction * raycastDistance, Color.red);




            // Each hit starts clear, as a miss does; the case that applies writes the prompt and
            // the delivery flag again.
            textMeshPro.text = "";
            if(deli != null){
                deli.delivery = false;
            }
            // A hit on any tag not listed here leaves the prompt empty and the delivery flag
            // false.
            switch (hit.collider.tag)
                {


                    case "puertaMomo":
                    // Only while ringRing is true does this door show a prompt and raise
                    // deli.delivery. No action happens here on click.
                    if (ringRing)
                    {
                        textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color> para abrir la puerta.";
                        deli.delivery = true;
                    }
                    
                    break;

                    case "puerta":
                    // The prompt needs all three flags to be false. The click check below does not
                    // look at them, so Abrir runs whenever the button is held on a tagged door.
                    PuertaObject puerta = hit.collider.GetComponent<PuertaObject>();
                    if (!puerta.lockTablon && !puerta.puertaAbierta && !puerta.Locked)
                    {
                        textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para abrir la puerta.";
                    }
                    if (Input.GetMouseButton(0))
                    {
                        puerta.Abrir();
                        textMeshPro.text = "";
                    }
                    
                    break;

                    case "armario":

                    ArmarioObject armario = hit.collider.GetComponent<ArmarioObject>();

                    // There are four paths: closed and unlocked offers open, open and unlocked
                    // offers close, and a locked wardrobe shows nothing and ignores clicks whether
                    // it is open or closed.
                    if (!armario.abierto)
                    {
                        if (!armario.lockeado)
                        {
                            textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para abrir el armario.";
                        }
                        else
                        {
                            textMeshPro.text = "";
                        }
                        if (Input.GetMouseButton(0) && !armario.lockeado)
                        {
                            armario.Abrir();

                        }
                    }
                    else
                    {
                        if (!armario.lockeado)
                        {
                            textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para cerrar el armario.";
                        }
                        else
                        {
                            textMeshPro.text = "";
                        }
                        if (Input.GetMouseButton(0) && !armario.lockeado)
                        {
                            armario.Cerrar();

                        }
                    }
                    break;

                    case "moneda":
                    MonedaObject monedaObject = hit.collider.GetComponent<MonedaObject>();
                    // ArmarioDetect runs on every step the coin is hit, and before esAbierto is
                    // read. The coin can be taken only when esAbierto is true.
                    monedaObject.ArmarioDetect();
                    if(monedaObject.esAbierto){
                        textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para agarrar $7.";
                    if(Input.GetMouseButton(0)){
                        monedaObject.BorrarMoneda();
                        textMeshPro.text = "";

                    }
                    }
                    break;

                    case "llaveRubius":
                    LlaveRubius llaveRubius = hit.collider.GetComponent<LlaveRubius>();
                    // Once llave is true, the key shows no prompt and no longer reacts to clicks.
                    if(llaveRubius.llave){
                        textMeshPro.text = "";
                    }

                    else{
                    textMeshPro.text = "[<color=#43d14f>\"CLICK IZQUIERDO\"</color>] para agarrar la [<color=#fbff4d>\"LLAVE\"</color>].";

                    if(Input.GetMouseButton(0)){
                        llaveRubius.LlaveClick();
                        textMeshPro.text = "";

                    }
                    }
                            
                    break;

                    case "puertaRubius":
                     PuertaRubius puertaRubius = hit.collider.GetComponent<PuertaRubius>();
                     // The exit door only reacts after abierto has been set elsewhere; a closed
                     // one shows no prompt.
                     if(puertaRubius.abierto){
                            textMeshPro.text = "[<color=#43d14f>\"CLICK IZQUIERDO\"</color>] para abrir la PUERTA.";    
                     
                        if(Input.GetMouseButton(0)){
                            puertaRubius.RubiusEnding();
                        }
                     }
                    break;


                };
            
        }
        else
            {
            textMeshPro.text = "";

            if(deli != null){
                deli.delivery = false;
            }
            // Si el Raycast no golpea nada, dibuja un rayo de color verde
            Debug.DrawRay(ray.origin, ray.direction * raycastDistance, Color.green);
            }
    }

}
