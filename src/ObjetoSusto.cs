using UnityEngine;

/// <summary>
/// Has no behaviour of its own; it can act as a marker type other code looks for.
/// </summary>
public class ObjetoSusto : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
