/*
 * Stores a level checkpoint in PlayerPrefs for the named cutscene, either on Start or when Guardar
 * is called.
 */
using UnityEngine;

public class DataCinematicas : MonoBehaviour
{
    public string cinematica;
    public bool empiezaGuardando;
    // Start is called before the first frame update
    void Start()
    {
        if(empiezaGuardando){
            Guardar();
        }
    }

    public void Guardar(){
        // Only "persecucion" and "persecucion2" write a level, 4 and 5; any other name writes
        // nothing.
        switch(cinematica){
            case "persecucion":
            PlayerPrefs.SetInt("Level",4);
            Debug.Log("Nivel 4");
            break;
            case "persecucion2":
            PlayerPrefs.SetInt("Level",5);
            Debug.Log("Nivel 5");
            break;
        }
    }
}
