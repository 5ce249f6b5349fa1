/*
 * A clickable key: the first click opens the linked PuertaRubius by setting its abierto flag, then
 * destroys the key object.
 */
using UnityEngine;

public class LlaveRubius : MonoBehaviour
{
    public bool llave;
    public PuertaRubius puertaRubius;
    public void LlaveClick(){
        
        if(!llave){
            llaveFuncion();
        }

    }
 public void llaveFuncion(){
            puertaRubius.abierto =true;
            Destroy(gameObject);
            llave = true;
        }
}
