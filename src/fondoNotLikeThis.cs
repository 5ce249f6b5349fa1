using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls the UI Image material's texture.
/// </summary>
public class fondoNotLikeThis : MonoBehaviour
{
    [SerializeField]
    private Vector2 velocidad;
    private Vector2 offset;
    private Material material;

    private void Awake()
    {
        // Uses the shared material, so every Image using it scrolls together.
        material = GetComponent<Image>().material;
    }

    private void Update()
    {

            // The offset adds up each frame's delta, so the texture keeps scrolling at velocidad.
            offset += velocidad * Time.deltaTime;
            material.mainTextureOffset = offset;
    }
}
