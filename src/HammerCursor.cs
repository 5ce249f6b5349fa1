using UnityEngine;

public class HammerCursor : MonoBehaviour
{
    public Camera camara; // Asigna la cámara en el Inspector
    public float profundidadZ; // Profundidad del cursor en unidades del mundo
    public float sensibilidad = 0.1f; // Sensibilidad del cursor, ajustable
    public float valorTimer = 12;

    public float limiteIzquierdo = -5f; // Valor mínimo en el eje X
    public float limiteDerecho = 5f;   // Valor máximo en el eje X
    public float limiteInferior = -5f; // Valor mínimo en el eje Y
    public float limiteSuperior = 5f;  // Valor máximo en el eje Y

    public Animator hammer;
    public HudPuzzleTOPO hudPuzzleTOPO;
    public AudioSource audioSource;
    public AudioClip clip;
    public bool hammerClick;

    void Update()
    {
        // The setting is read each frame; the default of 60 gives a sensitivity of 0.6.
        float sensibilidadValue = PlayerPrefs.GetFloat("Sensibilidad", 60f);
        sensibilidad = 0.01f * sensibilidadValue;
        // Captura el movimiento del mouse
        float mouseX = Input.GetAxis("Mouse X") * sensibilidad;
        float mouseY = Input.GetAxis("Mouse Y") * sensibilidad;

        // Calcula la nueva posición del cursor en la pantalla
        Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, profundidadZ);
        Vector3 worldPosition = camara.ScreenToWorldPoint(mousePosition);

        // Calcula la posición actual del cursor con el movimiento del mouse
        float targetX = transform.position.x + mouseX;
        float targetY = transform.position.y + mouseY;

        // Aplica los límites de la cámara
        float limitedX = Mathf.Clamp(targetX, limiteIzquierdo, limiteDerecho);
        float limitedY = Mathf.Clamp(targetY, limiteInferior, limiteSuperior);

        // Actualiza la posición del cursor con los límites aplicados
        transform.position = new Vector3(limitedX, limitedY, profundidadZ);

        if (Input.GetMouseButtonDown(0))
        {
            audioSource.PlayOneShot(clip);
            hammer.Play("hammer");
            // Each click costs 1 to 3 timer seconds, whether or not it hits.
            hudPuzzleTOPO.timer -= Random.Range(1f, 3f);
        }

        if (!Input.GetMouseButton(0) && hammerClick)
        {
            hammerClick = false;
        }
    }


    public void OnTriggerStay(Collider other)
    {
        // hammerClick stops one held press from hitting more than one mole; it is cleared when the
        // button is released.
        if (other.CompareTag("Topo") && Input.GetMouseButton(0) && !hammerClick)
        {
            
            hammer.Play("hammer");
            TopoEnemy topoEnemy = other.GetComponent<TopoEnemy>();

            // unaVez on the mole stops a dying mole from paying out twice.
            if (!topoEnemy.unaVez)
            {
                hudPuzzleTOPO.velocidad += 0.1f;
                hudPuzzleTOPO.plata += 10;
                // Each hit gives valorTimer seconds back; HudPuzzleTOPO caps the timer at 30.
                hudPuzzleTOPO.timer += valorTimer;
                topoEnemy.Muerte();
                topoEnemy.unaVez = true;
                hammerClick = true;
            }
        }
    }
}
