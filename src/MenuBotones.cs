/*
 * Drives the main menu. Each button handler does one of four things: sets the tipoMenu view number
 * and calls recargaAnim, loads a scene through the shared FadeInOut, opens a web page, or toggles
 * a cheat stored in PlayerPrefs. recargaAnim is the one place that passes tipoMenu to the camera
 * Animator and shows or hides the main-menu widgets. Start reads the stored unlock and cheat
 * flags, makes the matching buttons interactable and writes their labels.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuBotones : MonoBehaviour
{
public Animator animacionCam;
public int tipoMenu;
public GameObject nuevaPartidaBoton;
public GameObject continuarBoton;
public GameObject opcionesBoton;
public GameObject extrasBoton;
public GameObject salirdelJuegoBoton;
public GameObject volverBoton;
public GameObject leerBoton;
public GameObject donacionesBoton;
public GameObject donarBoton;
public GameObject canvasSettings;
public GameObject canvasExtras;
public GameObject papuLogo;
public GameObject noticias;
public GameObject noticiasBoton;
public FadeInOut fade;
public Noticias noticiasData;
public GameObject discordBoton;
public Button persecucionBoton;
public int hardcore;
public TextMeshProUGUI hardcoreTxt;
public TextMeshProUGUI teletransportext;
public TextMeshProUGUI rapidoTxt;
public int teletransporteVar;
public int rapidoVar;
public Button rapidoBoton;
public Button teletransporteBoton;
public Button extremoBoton;
	void Start()
	{
		// Missing keys read as 0, so on a fresh install all three cheats are off and none of the
		// unlock branches below run.
		hardcore = PlayerPrefs.GetInt("hardcore", 0);
		rapidoVar = PlayerPrefs.GetInt("rapido", 0);
		teletransporteVar = PlayerPrefs.GetInt("teletransporte", 0);
		// Both unlock values are read from the same monikaUnlock key, so the fast cheat and the
		// teleport cheat are unlocked or locked together.
		int itemsDesbloqeados = PlayerPrefs.GetInt("monikaUnlock", 0);
		int escenaTambalaUnlock = PlayerPrefs.GetInt("monikaUnlock", 0);

		if(itemsDesbloqeados == 1){
			rapidoBoton.interactable = true;
		}else{
			rapidoTxt.text = "????????";
		}
		if(escenaTambalaUnlock == 1){
			teletransporteBoton.interactable = true;
		}else{
			teletransportext.text = "????????";
		}

		// Locked labels keep their placeholder.
		RefreshHardcore();
		if(escenaTambalaUnlock == 1) RefreshTeletransporte();
		if(itemsDesbloqeados == 1) RefreshRapido();
		// Frees and shows the mouse cursor for the menu UI.
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;  

		int persecucionValor = PlayerPrefs.GetInt("persecucionUnlock", 0);

		if(persecucionValor == 1){
			persecucionBoton.interactable = true;
		}

		// The extreme-mode button needs all three unlock values at 1; because two of them share a
		// key, this means persecucionUnlock and monikaUnlock are both 1.
		if(persecucionValor == 1 && itemsDesbloqeados == 1 && escenaTambalaUnlock == 1){
			extremoBoton.interactable = true;
		}
	}

	/// <summary>
	/// Switches to the donations view (6) only from the main view (0); from any other view tipoMenu
	/// is kept and recargaAnim just reapplies it.
	/// </summary>
	public void Donaciones(){
		if(tipoMenu == 0){
			tipoMenu = 6;
		}
		recargaAnim();
	}
	/// <summary>
	/// Scene handlers like this one set fade.entraEscena and then call FadeOut; the scene name is
	/// the only thing that differs between them.
	/// </summary>
	public void Persecucion(){
		fade.entraEscena = "EscenaPersecucion";
		fade.FadeOut();
	}

	public void EntraFnaf(){
		fade.entraEscena = "Opti_Deja_De_Mirar_Mi_Codigo";
		fade.FadeOut();
	}

	/// <summary>
	/// The three Refresh methods only write labels from the cached field values and never touch
	/// PlayerPrefs.
	/// </summary>
	private void RefreshHardcore(){
		if(hardcore == 1){
			hardcoreTxt.text = "MODO EXTREMO: ACTIVADO";
		}else{
			hardcoreTxt.text = "MODO EXTREMO: DESACTIVADO";
		}
	}

	private void RefreshRapido(){
		if(rapidoVar == 1){
			rapidoTxt.text = "TRUCO RÁPIDO: ACTIVADO";
		}else{
			rapidoTxt.text = "TRUCO RÁPIDO: DESACTIVADO";
		}
	}
	private void RefreshTeletransporte(){
		if(teletransporteVar == 1){
			teletransportext.text = "TELETRANSPORTE: ACTIVADO";
		}else{
			teletransportext.text = "TELETRANSPORTE: DESACTIVADO";
		}
	}

	/// <summary>
	/// Toggles the stored flag: 0 becomes 1 and any other value becomes 0. The value is read back
	/// from PlayerPrefs into the field before the label is refreshed.
	/// </summary>
	public void Hardcore(){
		if(hardcore == 0){
			PlayerPrefs.SetInt("hardcore", 1);
			hardcore = PlayerPrefs.GetInt("hardcore");
			RefreshHardcore();
		}else{
			PlayerPrefs.SetInt("hardcore", 0);
			hardcore = PlayerPrefs.GetInt("hardcore");
			RefreshHardcore();
		}
	}

	/// <summary>
	/// Same toggle pattern as Hardcore, on the teletransporte key.
	/// </summary>
	public void Teletransporte(){
		if(teletransporteVar == 0){
			PlayerPrefs.SetInt("teletransporte", 1);
			teletransporteVar = PlayerPrefs.GetInt("teletransporte");
			RefreshTeletransporte();
		}else{
			PlayerPrefs.SetInt("teletransporte", 0);
			teletransporteVar = PlayerPrefs.GetInt("teletransporte");
			RefreshTeletransporte();
		}
	}

	/// <summary>
	/// Same toggle pattern as Hardcore, on the rapido key.
	/// </summary>
	public void TrucoRapido(){
		if(rapidoVar == 0){
			PlayerPrefs.SetInt("rapido", 1);
			rapidoVar = PlayerPrefs.GetInt("rapido");
			RefreshRapido();
		}else{
			PlayerPrefs.SetInt("rapido", 0);
			rapidoVar = PlayerPrefs.GetInt("rapido");
			RefreshRapido();
		}
	}

	/// <summary>
	/// Closes both sub-canvases and returns to view 0, which makes recargaAnim restore the main
	/// widgets and hide volver and donar.
	/// </summary>
	public void Volver(){
		canvasSettings.SetActive(false);
		canvasExtras.SetActive(false);
		tipoMenu = 0;
		recargaAnim();
	}

	public void Noticias(){
	noticias.SetActive(true);
	noticiasBoton.SetActive(false);
	}

	public void CerrarNoticias(){
		noticias.SetActive(false);
		noticiasBoton.SetActive(true);
	}

	public void SalirGame(){
		Application.Quit();
	}

	public void IrADonaciones(){
		Application.OpenURL("https://donaciones.example/creador");
		Debug.Log("yendo a la pagina");

	}

	/// <summary>
	/// discordString is filled only when the Noticias download succeeds; before that, this opens
	/// whatever value the field already holds.
	/// </summary>
	public void IrADiscord(){
		Application.OpenURL(noticiasData.discordString);
		Debug.Log("yendo a la pagina");

	}

	public void Extras(){
		tipoMenu = 3;
		recargaAnim();
	}

	public void Opciones(){
		tipoMenu = 4;
		recargaAnim();
	}
	public void NuevaPartida(){
		tipoMenu = 2;
		recargaAnim();
	}
	/// <summary>
	/// View 7 hides the extras canvas itself. recargaAnim shows volverBoton only for views 3, 4 and
	/// 6, so for 7 and 2 that button keeps its current state.
	/// </summary>
	public void ClickFnaf(){
		tipoMenu = 7;
		canvasExtras.SetActive(false);
		recargaAnim();
	}

	public void Continuar(){
		fade.entraEscena = "Loading";
		fade.FadeOut();
	}

	/// <summary>
	/// Clears the coin flag read by MonedaObject and four scare flags, then starts the intro
	/// cinematic; cheat and unlock flags are kept.
	/// </summary>
	public void Resetear(){
		PlayerPrefs.SetInt("moneda7", 0);
		PlayerPrefs.SetInt("banacursed_susto", 0);
		PlayerPrefs.SetInt("blackanirou_susto", 0);
		PlayerPrefs.SetInt("hornet_susto", 0);
		PlayerPrefs.SetInt("chavo_susto", 0);
		fade.entraEscena = "CinematicaIntro";
		fade.FadeOut();
	}

	public void Rap(){
		fade.entraEscena = "VideoRap";
		fade.FadeOut();
	}

	public void Donar(){
		Application.OpenURL("https://donaciones.example/creador");
	}


	/// <summary>
	/// Sends tipoMenu to the camera Animator's tipoMenu integer, then sets widget visibility. Any
	/// non-zero view hides the main buttons, logo and news; view 0 shows them again and hides
	/// volver and donar. Example: Opciones sets 4, so volver is shown and the main buttons are
	/// hidden.
	/// </summary>
	public void recargaAnim(){
        animacionCam.SetInteger("tipoMenu",tipoMenu);

		switch (tipoMenu)
        {
            case 6:
                volverBoton.SetActive(true);
                break;
            case 3:
                volverBoton.SetActive(true);
                break;
			case 4:
				volverBoton.SetActive(true);
				break;
	    }

			if(tipoMenu != 0){
				discordBoton.SetActive(false);
				noticiasBoton.SetActive(false);
				papuLogo.SetActive(false);
				nuevaPartidaBoton.SetActive(false);
				continuarBoton.SetActive(false);
				opcionesBoton.SetActive(false);
				extrasBoton.SetActive(false);
				noticias.SetActive(false);
				donacionesBoton.SetActive(false);
				salirdelJuegoBoton.SetActive(false);
			}else{
				discordBoton.SetActive(true);
				noticiasBoton.SetActive(true);
				papuLogo.SetActive(true);
				noticias.SetActive(false);
				nuevaPartidaBoton.SetActive(true);
				continuarBoton.SetActive(true);
				opcionesBoton.SetActive(true);
				extrasBoton.SetActive(true);
				donacionesBoton.SetActive(true);
				salirdelJuegoBoton.SetActive(true);
				volverBoton.SetActive(false);
				donarBoton.SetActive(false);
			}

	}


}
