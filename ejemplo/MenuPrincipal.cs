// The host's part for the first scene, "MainMenu": builds its objects as the scene joins them.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using UnityEngine.Video;

public class MenuPrincipal
{
    public MenuBotones menu;
    public DataMenu datos;
    public Noticias noticias;
    public Configuraciones config;
    public FadeInOut fade;
    public MainMenuVideo video;
    public JSON links;

    static GameObject Objeto(string nombre, bool activo = true)
    {
        var g = new GameObject(nombre);
        g.SetActive(activo);
        return g;
    }

    static TextMeshProUGUI Texto(string nombre) => Objeto(nombre).AddComponent<TextMeshProUGUI>();

    static Button Boton(string nombre, bool activo = true, bool interactuable = true)
    {
        Button b = Objeto(nombre, activo).AddComponent<Button>();
        b.interactable = interactuable;
        return b;
    }

    public static MenuPrincipal Construir()
    {
        var m = new MenuPrincipal();
        GameObject camara = Objeto("Main Camera");
        camara.AddComponent<Camera>();

        GameObject fondo = Objeto("Fade");
        fondo.AddComponent<Image>().color = Color.black;
        m.fade = fondo.AddComponent<FadeInOut>();
        m.fade.fadeinStart = true;
        m.fade.canvas = Objeto("CanvasFade").AddComponent<Canvas>();

        GameObject reproductor = Objeto("VideoMenu");
        reproductor.AddComponent<VideoPlayer>().length = 5;
        m.video = reproductor.AddComponent<MainMenuVideo>();
        m.links = Objeto("Links").AddComponent<JSON>();

        MenuBotones menu = m.menu = Objeto("MenuBotones").AddComponent<MenuBotones>();
        menu.animacionCam = camara.AddComponent<Animator>();
        menu.nuevaPartidaBoton = Boton("NuevaPartida").gameObject;
        menu.continuarBoton = Boton("Continuar").gameObject;
        menu.opcionesBoton = Boton("Opciones").gameObject;
        menu.extrasBoton = Boton("Extras", true, false).gameObject;
        menu.salirdelJuegoBoton = Boton("Salir").gameObject;
        menu.volverBoton = Boton("Volver", false).gameObject;
        menu.leerBoton = Boton("Leer").gameObject;
        menu.donacionesBoton = Boton("Donaciones").gameObject;
        menu.donarBoton = Boton("Donar", false).gameObject;
        menu.canvasSettings = Objeto("CanvasSettings", false);
        menu.canvasExtras = Objeto("CanvasExtras", false);
        menu.papuLogo = Objeto("Logo");
        menu.noticias = Objeto("PanelNoticias", false);
        menu.noticiasBoton = Boton("NoticiasBoton").gameObject;
        menu.discordBoton = Boton("Discord").gameObject;
        menu.fade = m.fade;
        menu.persecucionBoton = Boton("Persecucion", true, false);
        menu.rapidoBoton = Boton("Rapido", true, false);
        menu.teletransporteBoton = Boton("Teletransporte", true, false);
        menu.extremoBoton = Boton("Extremo", true, false);
        menu.hardcoreTxt = Texto("TextoExtremo");
        menu.teletransportext = Texto("TextoTeletransporte");
        menu.rapidoTxt = Texto("TextoRapido");

        DataMenu datos = m.datos = Objeto("DataMenu").AddComponent<DataMenu>();
        datos.botonExtras = menu.extrasBoton.GetComponent<Button>();
        datos.Noticias = menu.noticias;
        datos.banaVsMomo = Texto("TextoBanaVsMomo");
        datos.hardcore = menu.hardcoreTxt;
        datos.persecuText = Texto("TextoPersecucion");
        datos.botonBanaMomoExtras = Boton("BanaVsMomo", true, false);
        datos.extremoBoton = menu.extremoBoton;
        datos.persecucionBoton = menu.persecucionBoton;

        Noticias noticias = m.noticias = Objeto("Noticias").AddComponent<Noticias>();
        Motor.Asignar(noticias, "uiTituloText", Texto("Titulo"));
        Motor.Asignar(noticias, "uiDescripcionText", Texto("Descripcion"));
        Motor.Asignar(noticias, "uiRawImage", Objeto("Imagen").AddComponent<RawImage>());
        Motor.Asignar(noticias, "menuData", datos);
        noticias.username = Enumerable.Range(1, 7).Select(i => Texto("Top" + i)).ToArray();
        noticias.tiempo = Enumerable.Range(1, 7).Select(i => Texto("Tiempo" + i)).ToArray();
        menu.noticiasData = noticias;

        Configuraciones config = m.config = Objeto("Configuraciones").AddComponent<Configuraciones>();
        config.botonPantallaCompleta = Boton("PantallaCompleta");
        config.botonSinFiltros = Boton("SinFiltros");
        config.botonVideo = Boton("VideosMenu");
        config.textoPantallaCompleta = Texto("TextoPantallaCompleta");
        config.textoSinFiltros = Texto("TextoSinFiltros");
        config.textoVideo = Texto("TextoVideo");
        config.textoResolucion = Texto("TextoResolucion");
        config.postProcessLayer = camara.AddComponent<PostProcessLayer>();
        config.sliderVolumen = Objeto("Volumen").AddComponent<Slider>();
        config.sliderVolumen.maxValue = 100;
        config.sliderSensibilidad = Objeto("Sensibilidad").AddComponent<Slider>();
        config.sliderSensibilidad.maxValue = 100;
        config.dropdown = Objeto("Resolucion").AddComponent<TMP_Dropdown>();
        config.videoPlayer = reproductor.GetComponent<VideoPlayer>();
        config.scanlinesEffect = camara.AddComponent<ScanlinesEffect>();
        config.psx = camara.AddComponent<PSXShaderKit.PSXPostProcessEffect>();
        return m;
    }
}
