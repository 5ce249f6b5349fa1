using UnityEngine;

/// <summary>
/// Escape pauses and resumes: time, the pause panel and the cursor follow isPaused.
/// </summary>
public class Pausa : MonoBehaviour
{
    public bool isPaused;
    public GameObject panelPausa;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            isPaused = !isPaused;
            Time.timeScale = isPaused ? 0f : 1f;
            if (panelPausa != null)
            {
                panelPausa.SetActive(isPaused);
            }
            Cursor.lockState = isPaused ? CursorLockMode.None : CursorLockMode.Locked;
            Cursor.visible = isPaused;
        }
    }
}
