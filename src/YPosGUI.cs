using UnityEngine;

public class YPosGUI : MonoBehaviour
{
    public RectTransform objBotonRectTransform;
    public float posicionY;


    // Start is called before the first frame update
    void Start()
    {
        // Obtener la posición actual del botón
        if (objBotonRectTransform != null)
        {
            // anchoredPosition returns a copy, so y is edited locally and written back; x stays
            // unchanged, relative to the anchors.
            Vector2 posicionBoton = objBotonRectTransform.anchoredPosition;

            // Asignar la nueva posición Y a la componente de posición actual del botón
            posicionBoton.y = posicionY;

            // Actualizar la posición del RectTransform del botón
            objBotonRectTransform.anchoredPosition = posicionBoton;
        }
        else
        {
            Debug.LogWarning("No se ha asignado un RectTransform al objeto YPosGUI.");
        }

    }
}
