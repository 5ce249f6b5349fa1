/*
 * Settings menu that loads saved preferences and applies them to screen, quality, audio mixer,
 * look sensitivity and post-processing. It also wires sliders, buttons and a dropdown so each
 * change is applied and written back to PlayerPrefs. Start restores the resolution and quality
 * first, then sensitivity and volume. It adds listeners only after the sliders have been filled,
 * then loads the three on/off toggles. It ends with ActualizarTextos. ActualizarTextos is the
 * shared apply step. It refreshes labels and pushes the current toggle fields into Screen, the
 * effect components, the video player and QualitySettings.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Audio;

public class Configuraciones : MonoBehaviour
{
    public Button botonPantallaCompleta;
    public Button botonSinFiltros;
    public Button botonVideo;
    public TextMeshProUGUI textoPantallaCompleta;
    public TextMeshProUGUI textoSinFiltros;
    public TextMeshProUGUI textoVideo;
    public TextMeshProUGUI textoResolucion;

    private const string PREF_PANTALLA_COMPLETA = "PantallaCompleta";
    private const string PREF_SIN_FILTROS = "SinFiltros";
    private const string PREF_VIDEO = "Video";
    private const string PREF_SENSIBILIDAD = "Sensibilidad";
    /// <summary>
    /// Declared here but never assigned in this class.
    /// </summary>
    public static float _globalSensibilidad;

    private bool pantallaCompletaActivada;
    private bool sinFiltrosActivado;
    private bool videoActivado;

    private bool sinFiltrosActivadoDefault = false;
    private bool pantallaCompletaActivadaDefault = true;
    private bool videoActivadoDefault = true;

    public UnityEngine.Rendering.PostProcessing.PostProcessLayer postProcessLayer;
    public Slider sliderVolumen;
    public Slider sliderSensibilidad;
    public TMP_Dropdown dropdown;
    public UnityEngine.Video.VideoPlayer videoPlayer;
    public ScanlinesEffect scanlinesEffect;
    public PSXShaderKit.PSXPostProcessEffect psx;
    public SC_FPSController fps;

    void Start()
    {

        if (dropdown != null)
        {
            // Index 3, which is 1280x720 in ResolucionTipo, is the default. At this point the
            // fullscreen field has not been loaded yet and still holds false.
            dropdown.value = PlayerPrefs.GetInt("ResolucionDropdown", 3);
            ResolucionTipo();
            Debug.Log("DROPDOWN VALOR: " + dropdown.value);
        }

        //Calidad Grafica
        int valor = PlayerPrefs.GetInt("PREF_CALIDAD", 2);
        // The ActualizarTextos call inside Calidad runs while the toggle fields are still false.
        // The call at the end of Start then applies the saved values.
        Calidad(valor);
        Debug.Log("CALIDAD VALOR: " + valor);


        //Sensibilidad
        float sensibilidad = PlayerPrefs.GetFloat(PREF_SENSIBILIDAD, 60);

        if (fps != null)
        {
            // The sensitivity divided by 60/0.9, which is sensitivity × 0.015. The default 60
            // gives a lookSpeed of 0.9, and 100 gives 1.5.
            fps.lookSpeed = sensibilidad / (60 / 0.9f);
            Debug.Log("fps velocidad mira: " + fps.lookSpeed);
        }
        Debug.Log("sensibilidad: " + sensibilidad);


        // Both loaders set slider values before the listeners are attached at the lines after the
        // volume block, so filling the sliders does not trigger CambiarVolumen or
        // CambiarSensibilidad.
        CargarVolumen();
        CargarSensibilidad();

        Debug.Log(PlayerPrefs.GetFloat("volumenNuevo"));
        float volumenNuevo = PlayerPrefs.GetFloat("volumenNuevo", 100f);
        // Maps the 0–100 value to a linear gain. The tiny offset keeps Log10 away from zero, which
        // would give negative infinity. So 100 gives about 0 dB, 50 about −6 dB, and 0 gives −100
        // dB.
        float volumen = (volumenNuevo / 100.0f) + 0.00001f;

        AudioMixer Principal = Resources.Load<AudioMixer>("NewAudioMixer");
        if (Principal != null)
        {
            float dB = 20 * Mathf.Log10(volumen);
            Principal.SetFloat("Volumen", dB);
            Debug.Log("valor de dB: " + dB);
            Debug.Log("valor de volumen total: " + volumen);
            Debug.Log("valor de volumen nuevo: " + volumenNuevo);
        }
        else
        {
            Debug.LogError("Mixer de audio no encontrado.");
        }

        if (sliderVolumen != null)
        {
            sliderVolumen.onValueChanged.AddListener(CambiarVolumen);
        }
        if (sliderSensibilidad != null)
        {
            sliderSensibilidad.onValueChanged.AddListener(CambiarSensibilidad);
        }


        CambiarTextoResolucion();

        // Writes a default only for keys never saved: fullscreen on, filters off, menu videos on.
        if (!PlayerPrefs.HasKey(PREF_PANTALLA_COMPLETA))
        {
            PlayerPrefs.SetInt(PREF_PANTALLA_COMPLETA, pantallaCompletaActivadaDefault ? 1 : 0);
        }

        if (!PlayerPrefs.HasKey(PREF_SIN_FILTROS))
        {
            PlayerPrefs.SetInt(PREF_SIN_FILTROS, sinFiltrosActivadoDefault ? 1 : 0);
        }

        if (!PlayerPrefs.HasKey(PREF_VIDEO))
        {
            PlayerPrefs.SetInt(PREF_VIDEO, videoActivadoDefault ? 1 : 0);
        }

        // Obtener el estado guardado de las preferencias
        pantallaCompletaActivada = PlayerPrefs.GetInt(PREF_PANTALLA_COMPLETA) == 1;
        sinFiltrosActivado = PlayerPrefs.GetInt(PREF_SIN_FILTROS) == 1;
        videoActivado = PlayerPrefs.GetInt(PREF_VIDEO) == 1;

        // Verificar que los botones estén asignados antes de agregar los listeners
        if (botonPantallaCompleta != null && botonSinFiltros != null)
        {
            botonPantallaCompleta.onClick.AddListener(TogglePantallaCompleta);
            botonSinFiltros.onClick.AddListener(ToggleSinFiltros);
            if (botonVideo != null)
            {
                botonVideo.onClick.AddListener(ToggleVideo);
            }
        }

        ActualizarTextos();
    }
    /// <summary>
    /// Each toggle flips its field, saves it to disk right away and reapplies everything through
    /// ActualizarTextos.
    /// </summary>
    void TogglePantallaCompleta()
    {
        pantallaCompletaActivada = !pantallaCompletaActivada;
        PlayerPrefs.SetInt(PREF_PANTALLA_COMPLETA, pantallaCompletaActivada ? 1 : 0);
        PlayerPrefs.Save();
        ActualizarTextos();
    }

    void ToggleSinFiltros()
    {
        sinFiltrosActivado = !sinFiltrosActivado;
        PlayerPrefs.SetInt(PREF_SIN_FILTROS, sinFiltrosActivado ? 1 : 0);
        PlayerPrefs.Save();
        ActualizarTextos();
    }


    void ToggleVideo()
    {
        videoActivado = !videoActivado;
        PlayerPrefs.SetInt(PREF_VIDEO, videoActivado ? 1 : 0);
        PlayerPrefs.Save();
        ActualizarTextos();
    }

    void ActualizarTextos()
    {
        if (textoPantallaCompleta != null)
        {
            textoPantallaCompleta.text = "Pantalla Completa: " + (pantallaCompletaActivada ? "Si" : "No");
        }

        // sinFiltrosActivado set to true gives the label "Con Filtros" and, below, enables the
        // post-process layer, scanlines and PSX effect. Set to false, it disables all three.
        if (textoSinFiltros)
        {
            textoSinFiltros.text = (sinFiltrosActivado ? "Con" : "Sin") + " Filtros";
        }

        if (textoVideo != null)
        {
            textoVideo.text = "Videos del Menú: " + (videoActivado ? "Si" : "No");
        }

        Screen.fullScreen = pantallaCompletaActivada;
        if (postProcessLayer != null)
        {
            postProcessLayer.enabled = sinFiltrosActivado;
        }
        if (scanlinesEffect != null)
        {
            scanlinesEffect.enabled = sinFiltrosActivado;
        }

        if (psx != null)
        {
            psx.enabled = sinFiltrosActivado;
        }

        if (videoPlayer != null)
        {
            videoPlayer.enabled = videoActivado;
        }

        // Reads the quality level from PlayerPrefs, not from a field, so it picks up whatever
        // Calidad last stored.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("PREF_CALIDAD", 2));
    }


    public void CambiarTextoResolucion()
    {
        Resolution res = Screen.currentResolution;

        // actualiza el valor del texto
        if (textoResolucion != null)
        {
            textoResolucion.text = res.width.ToString() + "x" + res.height.ToString();
        }
    }

    public void ResolucionTipo()
    {
        int i = dropdown.value;
        // Each dropdown index sets a fixed width and height, using the current fullscreen field.
        // Indices outside 0–7 change nothing, but they are still saved below.
        switch (i)
        {
            case 0:
                Screen.SetResolution(320, 240, pantallaCompletaActivada); //4:3
                break;
            case 1:
                Screen.SetResolution(480, 360, pantallaCompletaActivada); //4:3
                break;
            case 2:
                Screen.SetResolution(640, 480, pantallaCompletaActivada);  //4:3
                break;
            case 3:
                Screen.SetResolution(1280, 720, pantallaCompletaActivada);  //16:9
                break;
            case 4:
                Screen.SetResolution(1366, 768, pantallaCompletaActivada); //cualquier cosa
                break;
            case 5:
                Screen.SetResolution(1920, 722, pantallaCompletaActivada);
                break;
            case 6:
                Screen.SetResolution(1920, 1080, pantallaCompletaActivada);  //16:9
                break;
            case 7:
                Screen.SetResolution(2560, 1440, pantallaCompletaActivada);  //16:9
                break;

        }
        GuardarResolucionActual(i);

    }

    public void GuardarResolucionActual(int valor)
    {
        PlayerPrefs.SetInt("ResolucionDropdown", valor);
    }


    /// <summary>
    /// Uses the same gain-to-dB formula as Start. The new value is stored only when the mixer asset
    /// loads.
    /// </summary>
    private void CambiarVolumen(float volumen)
    {

        float v = (volumen / 100.0f) + 0.00001f;

        AudioMixer Principal = Resources.Load<AudioMixer>("NewAudioMixer");
        if (Principal != null)
        {
            float dB = 20 * Mathf.Log10(v);
            Principal.SetFloat("Volumen", dB);
            PlayerPrefs.SetFloat("volumenNuevo", volumen);
        }
        else
        {
            Debug.LogError("Mixer de audio no encontrado.");
        }



    }

    /// <summary>
    /// Without an fps controller assigned, the value is neither applied nor saved.
    /// </summary>
    private void CambiarSensibilidad(float sensibilidad)
    {
        if (fps != null)
        {
            PlayerPrefs.SetFloat(PREF_SENSIBILIDAD, sensibilidad);
            fps.lookSpeed = sensibilidad /(60/0.9f);
        }
    }



    private void CargarVolumen()
    {

        if (PlayerPrefs.HasKey("volumenNuevo"))
        {
            float volumenGuardado = PlayerPrefs.GetFloat("volumenNuevo");
            if (sliderVolumen != null)
            {
                sliderVolumen.value = volumenGuardado;
            }
        }

    }

    private void CargarSensibilidad()
    {
        if (PlayerPrefs.HasKey(PREF_SENSIBILIDAD))
        {
            float sensibilidadGuardada = PlayerPrefs.GetFloat(PREF_SENSIBILIDAD);
            if (sliderSensibilidad != null)
            {
                sliderSensibilidad.value = sensibilidadGuardada;
            }

            if (fps != null)
            {
                fps.lookSpeed = sensibilidadGuardada / (60 / 0.9f);
            }

            // Repeats the lookSpeed assignment above and stores the same value back to
            // PlayerPrefs.
            CambiarSensibilidad(sensibilidadGuardada);
        }

    }

    /// <summary>
    /// Stores the quality index and applies it through ActualizarTextos, which also reapplies every
    /// toggle.
    /// </summary>
    public void Calidad(int calidad)
    {
        PlayerPrefs.SetInt("PREF_CALIDAD", calidad);
        Debug.Log(calidad);
        ActualizarTextos();
    }




}
