// The host's part for the first scene, "MainMenu": builds its objects as the scene joins them.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds the main menu's objects and wires them together, keeping a reference to each main
/// component and a lookup of every button that has a click method.
/// </summary>
public class MenuPrincipal
{
    public MenuBotones menu;
    public DataMenu datos;
    public Noticias noticias;
    public Configuraciones config;
    public FadeInOut fade;
    public MainMenuVideo video;
    public JSON links;
    /// <summary>Each button by the name of the method its click calls.</summary>
    public readonly Dictionary<string, Button> botones = new Dictionary<string, Button>();

    /// <summary>
    /// Panels that start hidden (the settings and extras canvases and the news panel) are made with
    /// activo false; everything else starts active.
    /// </summary>
    static GameObject Objeto(string nombre, bool activo = true)
    {
        var g = new GameObject(nombre);
        g.SetActive(activo);
        return g;
    }

    static TextMeshProUGUI Texto(string nombre) => Objeto(nombre).AddComponent<TextMeshProUGUI>();

    /// <summary>
    /// activo false makes a hidden button (Volver, Donar). interactuable false makes one that shows
    /// but is locked (Extras, the four cheat buttons and BanaVsMomo).
    /// </summary>
    static Button Boton(string nombre, bool activo = true, bool interactuable = true)
    {
        Button b = Objeto(nombre, activo).AddComponent<Button>();
        b.interactable = interactuable;
        return b;
    }

    /// <summary>The button's click calls the method, as the scene's button event does.</summary>
    Button Unir(Button boton, UnityAction metodo)
    {
        boton.onClick.AddListener(metodo);
        // The key is the delegate's method name, so menu.NuevaPartida is stored as "NuevaPartida"
        // and BanaVsMomo, joined to menu.Rap, as "Rap". A second button joined to the same method
        // would replace the first entry.
        return botones[metodo.Method.Name] = boton;
    }

    /// <summary>
    /// Objects are made in dependency order. The camera and fade come first because the menu takes
    /// both. The menu's buttons come before DataMenu, which reuses the Extras and cheat buttons.
    /// DataMenu comes before Noticias, which takes it. The camera and video player are reused last
    /// by Configuraciones.
    /// </summary>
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
        // With no clip set, the player uses this value as its URL length, so a menu video that is
        // started ends after five seconds of run time.
        reproductor.AddComponent<VideoPlayer>().length = 5;
        m.video = reproductor.AddComponent<MainMenuVideo>();
        m.links = Objeto("Links").AddComponent<JSON>();

        MenuBotones menu = m.menu = Objeto("MenuBotones").AddComponent<MenuBotones>();
        menu.animacionCam = camara.AddComponent<Animator>();
        // The MenuBotones fields here hold GameObjects, so the Button that Unir returns is turned
        // into its object.
        menu.nuevaPartidaBoton = m.Unir(Boton("NuevaPartida"), menu.NuevaPartida).gameObject;
        menu.continuarBoton = m.Unir(Boton("Continuar"), menu.Continuar).gameObject;
        menu.opcionesBoton = m.Unir(Boton("Opciones"), menu.Opciones).gameObject;
        menu.extrasBoton = m.Unir(Boton("Extras", true, false), menu.Extras).gameObject;
        menu.salirdelJuegoBoton = m.Unir(Boton("Salir"), menu.SalirGame).gameObject;
        menu.volverBoton = m.Unir(Boton("Volver", false), menu.Volver).gameObject;
        // Leer has no click method joined, so it never enters botones and cannot be clicked by
        // name.
        menu.leerBoton = Boton("Leer").gameObject;
        menu.donacionesBoton = m.Unir(Boton("Donaciones"), menu.Donaciones).gameObject;
        menu.donarBoton = m.Unir(Boton("Donar", false), menu.Donar).gameObject;
        menu.canvasSettings = Objeto("CanvasSettings", false);
        menu.canvasExtras = Objeto("CanvasExtras", false);
        menu.papuLogo = Objeto("Logo");
        menu.noticias = Objeto("PanelNoticias", false);
        menu.noticiasBoton = m.Unir(Boton("NoticiasBoton"), menu.Noticias).gameObject;
        menu.discordBoton = m.Unir(Boton("Discord"), menu.IrADiscord).gameObject;
        menu.fade = m.fade;
        // These four fields take the Button itself rather than its object.
        menu.persecucionBoton = m.Unir(Boton("Persecucion", true, false), menu.Persecucion);
        menu.rapidoBoton = m.Unir(Boton("Rapido", true, false), menu.TrucoRapido);
        menu.teletransporteBoton = m.Unir(Boton("Teletransporte", true, false), menu.Teletransporte);
        menu.extremoBoton = m.Unir(Boton("Extremo", true, false), menu.Hardcore);
        menu.hardcoreTxt = Texto("TextoExtremo");
        menu.teletransportext = Texto("TextoTeletransporte");
        menu.rapidoTxt = Texto("TextoRapido");
        // These buttons are reachable only through botones and are kept in no field.
        m.Unir(Boton("Resetear"), menu.Resetear);
        m.Unir(Boton("Fnaf"), menu.ClickFnaf);
        m.Unir(Boton("EntraFnaf"), menu.EntraFnaf);
        m.Unir(Boton("IrADonaciones"), menu.IrADonaciones);
        // Parenting it under the inactive news panel makes it hidden and shown together with that
        // panel.
        m.Unir(Boton("CerrarNoticias"), menu.CerrarNoticias).transform.SetParent(menu.noticias.transform);

        DataMenu datos = m.datos = Objeto("DataMenu").AddComponent<DataMenu>();
        // DataMenu gets the same Extras Button component that the menu shows, so unlocking it
        // there unlocks the visible button.
        datos.botonExtras = menu.extrasBoton.GetComponent<Button>();
        datos.Noticias = menu.noticias;
        datos.banaVsMomo = Texto("TextoBanaVsMomo");
        // The hardcore text and menu.hardcoreTxt are one object, so a write from either component
        // shows in both.
        datos.hardcore = menu.hardcoreTxt;
        datos.persecuText = Texto("TextoPersecucion");
        datos.botonBanaMomoExtras = m.Unir(Boton("BanaVsMomo", true, false), menu.Rap);
        datos.extremoBoton = menu.extremoBoton;
        datos.persecucionBoton = menu.persecucionBoton;

        Noticias noticias = m.noticias = Objeto("Noticias").AddComponent<Noticias>();
        // Programa reads these Noticias fields as non-public instance fields, so they are set by
        // name through Motor.Asignar instead of by assignment.
        Motor.Asignar(noticias, "uiTituloText", Texto("Titulo"));
        Motor.Asignar(noticias, "uiDescripcionText", Texto("Descripcion"));
        Motor.Asignar(noticias, "uiRawImage", Objeto("Imagen").AddComponent<RawImage>());
        Motor.Asignar(noticias, "menuData", datos);
        // Range(1, 7) gives 1 to 7, which makes Top1…Top7 and Tiempo1…Tiempo7. These are seven
        // slots, matching the seven names and times of DataNoticias.
        noticias.username = Enumerable.Range(1, 7).Select(i => Texto("Top" + i)).ToArray();
        noticias.tiempo = Enumerable.Range(1, 7).Select(i => Texto("Tiempo" + i)).ToArray();
        menu.noticiasData = noticias;

        Configuraciones config = m.config = Objeto("Configuraciones").AddComponent<Configuraciones>();
        config.botonPantallaCompleta = Boton("PantallaCompleta");
        config.botonSinFiltros = Boton("SinFiltros");
        config.botonVideo = Boton("VideosMenu");
        // These buttons get no listener and are not passed through Unir, so they are entered into
        // botones by hand under the names of the toggles they stand for.
        m.botones["TogglePantallaCompleta"] = config.botonPantallaCompleta;
        m.botones["ToggleSinFiltros"] = config.botonSinFiltros;
        m.botones["ToggleVideo"] = config.botonVideo;
        config.textoPantallaCompleta = Texto("TextoPantallaCompleta");
        config.textoSinFiltros = Texto("TextoSinFiltros");
        config.textoVideo = Texto("TextoVideo");
        config.textoResolucion = Texto("TextoResolucion");
        // The post-process layer and the scanline and PSX effects all sit on the one camera object
        // made at the start.
        config.postProcessLayer = camara.AddComponent<PostProcessLayer>();
        config.sliderVolumen = Objeto("Volumen").AddComponent<Slider>();
        // The sliders keep their default minimum of 0, so volume and sensitivity run from 0 to
        // 100.
        config.sliderVolumen.maxValue = 100;
        config.sliderSensibilidad = Objeto("Sensibilidad").AddComponent<Slider>();
        config.sliderSensibilidad.maxValue = 100;
        config.dropdown = Objeto("Resolucion").AddComponent<TMP_Dropdown>();
        // Configuraciones and the menu video share this one VideoPlayer.
        config.videoPlayer = reproductor.GetComponent<VideoPlayer>();
        config.scanlinesEffect = camara.AddComponent<ScanlinesEffect>();
        config.psx = camara.AddComponent<PSXShaderKit.PSXPostProcessEffect>();
        return m;
    }
}
