/*
 * Rebuilds the main scene to match saved progress, and offers a debug-style teleport. Start reads
 * the level, the coin flag and whether the intro was seen. It then applies the world changes for
 * that level and moves the player to its spawn point. Levels build on each other: lvl3 first runs
 * lvl2. Checkpoint2 and Checkpoint3 store the level that the next load will use. Update lets the
 * number keys move the player once the "teletransporte" flag is set.
 */
using UnityEngine;

public class DataEscena : MonoBehaviour
{
    public GameObject personaje, transformLvl2, transformLvl3, transformLvl4;
    public CharacterController characterController;

    public GameObject redballPantalla;
    public GameObject granny;
    public PinObject pin;
    public lolo loloo;

    public GameObject tablon, clavo1, clavo2;
 
  public PuertaObject puertaVecindad;
 
    public GameObject linterna, linternaModelo3d, linternaMesa;

    public HudPuzzleTOPO slot;

    public Transform[] transformTeletransport;
    public SC_FPSController fps;


    // Start is called before the first frame update
    void Start()
    {
        // No default is given, so an unset key reads 0, and no case below matches it.
        int nivel = PlayerPrefs.GetInt("Level");
        int moneda = PlayerPrefs.GetInt("moneda7",0);
        int loloYaVisto = PlayerPrefs.GetInt("loloUnaVez",0);

        // Adds the 7 from the coin pickup to the puzzle slot's money.
        if(moneda == 1){slot.plata += 7;}

        switch (nivel)
        {
            case 1:
            if(loloYaVisto != 1){
            // The level 1 intro plays only until "loloUnaVez" is stored as 1.
            StartCoroutine(loloo.intro());
            }
                break;

            case 2:
                lvl2();
                // The CharacterController is disabled around the position write so the controller
                // does not override the move. It is re-enabled right after.
                characterController.enabled = false;

                personaje.gameObject.transform.position = transformLvl2.gameObject.transform.position;

                characterController.enabled = true;
                break;
            case 3:
                lvl3();
                characterController.enabled = false;
                
                personaje.gameObject.transform.position = transformLvl3.gameObject.transform.position;

                characterController.enabled = true;
                break;
            case 4:
                // Level 4, stored by the chase cutscene, keeps all of level 3's changes.
                lvl3();
                characterController.enabled = false;

                personaje.gameObject.transform.position = transformLvl4.gameObject.transform.position;

                characterController.enabled = true;
                break;

        }
       
    }


    void Update(){
        // Teleporting works only while the saved flag is 1 and the controller is not marked
        // quieto. A single press is handled per frame, with the first matching key taking
        // precedence.
        if(PlayerPrefs.GetInt("teletransporte",0) == 1 && !fps.quieto){
// Keys 1–9 use the same array index and key 0 uses index 0, so transformTeletransport needs ten
// entries.
if(Input.GetKeyDown(KeyCode.Alpha1)){
           characterController.enabled = false;
                
                personaje.gameObject.transform.position = transformTeletransport[1].gameObject.transform.position;

                characterController.enabled = true; 
        }
            else if(Input.GetKeyDown(KeyCode.Alpha2)){
           characterController.enabled = false;
                
                personaje.gameObject.transform.position = transformTeletransport[2].gameObject.transform.position;

                characterController.enabled = true; 
        }
            else if(Input.GetKeyDown(KeyCode.Alpha3)){
           characterController.enabled = false;
                
                personaje.gameObject.transform.position = transformTeletransport[3].gameObject.transform.position;

                characterController.enabled = true; 
        }
            else if(Input.GetKeyDown(KeyCode.Alpha4)){
           characterController.enabled = false;
                
                personaje.gameObject.transform.position = transformTeletransport[4].gameObject.transform.position;

                characterController.enabled = true; 
        }
        
            else if(Input.GetKeyDown(KeyCode.Alpha5)){
           characterController.enabled = false;
                
                personaje.gameObject.transform.position = transformTeletransport[5].gameObject.transform.position;

                characterController.enabled = true; 
        }
            else if(Input.GetKeyDown(KeyCode.Alpha6)){
           characterController.enabled = false;
                
                personaje.gameObject.transform.position = transformTeletransport[6].gameObject.transform.position;

                characterController.enabled = true; 
        }
            else if(Input.GetKeyDown(KeyCode.Alpha7)){
           characterController.enabled = false;
                
                personaje.gameObject.transform.position = transformTeletransport[7].gameObject.transform.position;

                characterController.enabled = true; 
        }
            else if(Input.GetKeyDown(KeyCode.Alpha8)){
           characterController.enabled = false;
                
                personaje.gameObject.transform.position = transformTeletransport[8].gameObject.transform.position;

                characterController.enabled = true; 
        }
            else if(Input.GetKeyDown(KeyCode.Alpha9)){
           characterController.enabled = false;
                
                personaje.gameObject.transform.position = transformTeletransport[9].gameObject.transform.position;

                characterController.enabled = true; 
        }
            else if(Input.GetKeyDown(KeyCode.Alpha0)){
           characterController.enabled = false;
                
                personaje.gameObject.transform.position = transformTeletransport[0].gameObject.transform.position;

                characterController.enabled = true; 
        }
        }
    }

   
    public void Checkpoint2()
    {
        // Stored now but used only on the next scene load, by Start.
        PlayerPrefs.SetInt("Level", 2);
        Debug.Log("Nivel establecido en 2.");
    }

    public void Checkpoint3()
    {
        PlayerPrefs.SetInt("Level", 3);
        Debug.Log("Nivel establecido en 3.");
    }
 
    /// <summary>
    /// Level 2 state: the table flashlight is removed and the carried one shown, the red ball loses
    /// its tag, the granny appears, and the pin door opens with its check value set to the field's
    /// current text.
    /// </summary>
    void lvl2()
    {
       Destroy(linternaMesa);
       linterna.SetActive(true);
       linternaModelo3d.SetActive(true);
        
       redballPantalla.tag = "Untagged";

       granny.SetActive(true);
       pin.abrirPuerta();
        
        pin.numeroVerificar = pin.textField;
    }

    void lvl3(){

       // Applies all of level 2 first, then removes the plank and both nails and forces the
       // neighbourhood door open.
       lvl2();

       Destroy(tablon);
       Destroy(clavo1);
       Destroy(clavo2);
       puertaVecindad.AbrirSinPiedad();

    }

  

}
