/*
 * A collectible coin tied to the stored moneda7 flag: it removes itself at Start when the flag is
 * 1, and BorrarMoneda sets the flag, plays the pickup clip and destroys the coin.
 */
using UnityEngine;

public class MonedaObject : MonoBehaviour
{
    public ArmarioObject armario;
    public bool esAbierto;
    public AudioSource audioSource;
    public AudioClip clip;
	// Start is called before the first frame update
	public void Start()
	{
		if(PlayerPrefs.GetInt("moneda7", 0) == 1){
			Destroy(gameObject);
		}
	}

    public void ArmarioDetect(){
		
		esAbierto = armario.abierto;

	}

	public void BorrarMoneda(){
		PlayerPrefs.SetInt("moneda7", 1);
		audioSource.PlayOneShot(clip);
		Destroy(gameObject);
	}
}
