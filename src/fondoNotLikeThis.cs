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

            // The offset is set from a single frame's delta each frame, not summed, so it stays
            // near velocidad × deltaTime (about 0.0167 × velocidad at 60 fps).
            offset = velocidad * Time.deltaTime;
            material.mainTextureOffset = offset;
    }
}
