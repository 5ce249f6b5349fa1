/*
 * Main menu tests build the whole menu with MenuPrincipal.Construir and then advance the simulated
 * clock with Motor.Correr. Passing web to Menu points Motor.BaseWeb at the local contenido folder
 * before the build, so news, leaderboard, video and link requests succeed; without it those
 * requests log "Error de conexión". The static helpers turn button states, labels, PlayerPrefs
 * keys, private fields and mixer volume into arrays or tuples, so one assert covers a whole group.
 * The tests cover navigation and links, fades to each scene, extras unlocks and toggles, the news
 * panel, video rotation, saved settings and the beat-driven text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary>Main menu jobs, on the scene the start builds.</summary>
public class MenuPruebas : Prueba
{
    static MenuPrincipal Menu(float segundos = 0.1f, bool web = false)
    {
        // BaseWeb has to be set before Construir, because the menu starts its requests while it
        // builds.
        if (web) Motor.BaseWeb = contenido;
        MenuPrincipal e = MenuPrincipal.Construir();
        Motor.Correr(segundos);
        return e;
    }

    static void Guardar(int valor, params string[] claves) { foreach (string c in claves) PlayerPrefs.SetInt(c, valor); }
    static int[] Enteros(params string[] claves) => claves.Select(c => PlayerPrefs.GetInt(c)).ToArray();
    /// <summary>
    /// GetField returns null for a wrong field name, so a typo fails here with a
    /// NullReferenceException.
    /// </summary>
    static T Privado<T>(object o, string campo) => (T)o.GetType().GetField(campo, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    /// <summary>
    /// Distinct collapses the nine active flags: { true } means every start item shows, { false }
    /// means all are hidden, and two values mean a mix.
    /// </summary>
    static bool[] Inicio(MenuBotones m) => new[] { m.nuevaPartidaBoton, m.continuarBoton, m.opcionesBoton, m.extrasBoton, m.salirdelJuegoBoton,
        m.donacionesBoton, m.papuLogo, m.noticiasBoton, m.discordBoton }.Select(g => g.activeSelf).Distinct().ToArray();
    static string[] Extras(MenuBotones m) => new[] { m.hardcoreTxt.text, m.teletransportext.text, m.rapidoTxt.text };
    static bool[] Abiertos(MenuBotones m) => new[] { m.rapidoBoton, m.teletransporteBoton, m.persecucionBoton, m.extremoBoton }.Select(b => b.interactable).ToArray();
    /// <summary>
    /// Reads the "Volumen" parameter, in dB, from the mixer in Resources.
    /// </summary>
    static float Db() { Resources.Load<AudioMixer>("NewAudioMixer").GetFloat("Volumen", out float v); return v; }
    static string[] Ajustes(Configuraciones c) => new[] { c.textoPantallaCompleta.text, c.textoSinFiltros.text, c.textoVideo.text, c.textoResolucion.text };
    static bool[] Aplicados(Configuraciones c) => new[] { Screen.fullScreen, c.postProcessLayer.enabled, c.scanlinesEffect.enabled, c.psx.enabled, c.videoPlayer.enabled };

    [Fact]
    public void Vistas_enlaces_salir_y_panel_de_noticias()
    {
        Guardar(1, "JuegoTerminado");
        MenuPrincipal e = Menu(0.1f, true);
        MenuBotones m = e.menu;
        // Each case gives a button, the tipoMenu value it should set, and whether the back button
        // should show; only ClickFnaf, tipo 7, hides canvasExtras.
        foreach (var (boton, tipo, volver) in new (string, int, bool)[] { ("Opciones", 4, true), ("Extras", 3, true), ("NuevaPartida", 2, false), ("Donaciones", 6, true), ("ClickFnaf", 7, false) })
        {
            m.canvasExtras.SetActive(true);
            Motor.Clic(e.botones[boton]);
            Assert.Equal((tipo, volver), (m.animacionCam.GetInteger("tipoMenu"), m.volverBoton.activeSelf));
            Assert.Equal(new[] { false }, Inicio(m));
            Assert.Equal(tipo != 7, m.canvasExtras.activeSelf);
            // Calling Donaciones while another menu is open leaves tipoMenu unchanged.
            m.Donaciones();
            Assert.Equal(tipo, m.animacionCam.GetInteger("tipoMenu"));
            m.donarBoton.SetActive(true);
            // Volver puts tipoMenu back to 0, hides the back, donate and extras objects, and shows
            // every start item again.
            m.Volver();
            Assert.Equal((0, false, false, false), (m.animacionCam.GetInteger("tipoMenu"), m.volverBoton.activeSelf, m.donarBoton.activeSelf, m.canvasExtras.activeSelf));
            Assert.Equal(new[] { true }, Inicio(m));
        }
        Motor.Clic(e.botones["IrADonaciones"]); m.Donar(); Motor.Clic(e.botones["IrADiscord"]); Motor.Clic(e.botones["SalirGame"]);
        // IrADonaciones and Donar open the same address, so the list holds it twice, followed by
        // the Discord one.
        Assert.Equal(new[] { "https://donaciones.example/creador", "https://donaciones.example/creador", "https://discord.example/invitacion" }, Motor.UrlsAbiertas);
        Assert.True(Motor.Salio);
        Motor.Clic(e.botones["Noticias"]);
        Assert.Equal((true, false), (m.noticias.activeSelf, m.noticiasBoton.activeSelf));
        Motor.Clic(e.botones["CerrarNoticias"]);
        Assert.Equal((false, true), (m.noticias.activeSelf, m.noticiasBoton.activeSelf));
    }

    [Fact]
    public void Fundido_a_negro_y_escena_de_cada_salida()
    {
        MenuPrincipal e = Menu(1.1f);
        Image negro = e.fade.GetComponent<Image>();
        Assert.Equal(0f, negro.color.a);
        e.menu.Continuar();
        // Halfway through the 1 s fade-out alpha is about 0.5 and the fade canvas sorts at 800;
        // the scene only changes to Loading once alpha reaches 1.
        Motor.Correr(0.5f);
        Assert.InRange(negro.color.a, 0.45f, 0.55f);
        Assert.Equal((800, "MainMenu"), (e.fade.canvas.sortingOrder, Motor.EscenaActiva));
        Motor.Correr(0.6f);
        Assert.Equal((1f, "Loading"), (negro.color.a, Motor.EscenaActiva));
        foreach (var (salir, escena) in new (Action<MenuBotones>, string)[] { (m => m.Resetear(), "CinematicaIntro"),
            (m => m.Persecucion(), "EscenaPersecucion"), (m => m.EntraFnaf(), "Opti_Deja_De_Mirar_Mi_Codigo"), (m => m.Rap(), "VideoRap") })
        {
            // A fresh menu for each exit; its scene loads between 0.9 s and 1.1 s after the call.
            salir(Menu(1.1f).menu);
            Motor.Correr(0.9f);
            Assert.NotEqual(escena, Motor.EscenaActiva);
            Motor.Correr(0.2f);
            Assert.Equal(escena, Motor.EscenaActiva);
        }
    }

    [Fact]
    public void Sin_escena_solo_funde_y_Resetear_guarda_las_demas_banderas()
    {
        string[] claves = { "moneda7", "banacursed_susto", "blackanirou_susto", "hornet_susto", "chavo_susto", "Level", "JuegoTerminado", "monikaUnlock", "hardcore" };
        Guardar(1, claves);
        MenuPrincipal e = Menu(1.1f);
        // An empty entraEscena makes FadeOut go to black without a scene load, and the sorting
        // order drops back to 0.
        e.fade.entraEscena = "";
        e.fade.FadeOut();
        Motor.Correr(1.2f);
        Assert.Equal((1f, 0, "MainMenu"), (e.fade.GetComponent<Image>().color.a, e.fade.canvas.sortingOrder, Motor.EscenaActiva));
        e.menu.Resetear();
        // Resetear sets the first five keys (moneda7 and the four _susto keys) to 0 and leaves
        // Level, JuegoTerminado, monikaUnlock and hardcore at 1.
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 1, 1, 1 }, Enteros(claves));
    }

    [Fact]
    public void Extras_desbloqueados_alternan_guardan_y_se_recuerdan()
    {
        Guardar(1, "monikaUnlock", "persecucionUnlock");
        MenuBotones m = Menu().menu;
        // With both monikaUnlock and persecucionUnlock, all four extras are interactable.
        Assert.Equal(new[] { true, true, true, true }, Abiertos(m));
        Assert.Equal(new[] { "MODO EXTREMO: DESACTIVADO", "TELETRANSPORTE: DESACTIVADO", "TRUCO RÁPIDO: DESACTIVADO" }, Extras(m));
        m.Hardcore(); m.Teletransporte(); m.TrucoRapido();
        string[] activados = { "MODO EXTREMO: ACTIVADO", "TELETRANSPORTE: ACTIVADO", "TRUCO RÁPIDO: ACTIVADO" };
        Assert.Equal(activados, Extras(m));
        Reabrir();
        Assert.Equal(new[] { 1, 1, 1 }, Enteros("hardcore", "teletransporte", "rapido"));
        // A rebuilt menu reads the saved flags back into its labels; toggling again sets both the
        // fields and the keys to 0.
        m = Menu(1.1f).menu;
        Assert.Equal(activados, Extras(m));
        m.Hardcore(); m.Teletransporte(); m.TrucoRapido();
        Assert.Equal((0, 0, 0), (m.hardcore, m.teletransporteVar, m.rapidoVar));
        Assert.Equal(new[] { 0, 0, 0 }, Enteros("hardcore", "teletransporte", "rapido"));
    }

    [Fact]
    public void Extras_bloqueados_leen_interrogantes_aunque_esten_activados()
    {
        Guardar(1, "rapido", "teletransporte", "persecucionUnlock");
        MenuPrincipal e = Menu();
        MenuBotones m = e.menu;
        // Only persecucionUnlock set: just the chase button opens, and the rapid and teleport
        // labels read "????????" even though their flags are saved as 1 and the button is clicked.
        Assert.Equal(new[] { false, false, true, false }, Abiertos(m));
        Motor.Clic(e.botones["TrucoRapido"]);
        Assert.Equal(("????????", "????????"), (m.rapidoTxt.text, m.teletransportext.text));
        Guardar(0, "persecucionUnlock", "teletransporte");
        Guardar(1, "monikaUnlock");
        m = Menu().menu;
        // With monikaUnlock alone, rapid and teleport open and show their saved states; extremo
        // stays closed in both cases and opens only with both unlocks above.
        Assert.Equal(new[] { true, true, false, false }, Abiertos(m));
        Assert.Equal(("TRUCO RÁPIDO: ACTIVADO", "TELETRANSPORTE: DESACTIVADO"), (m.rapidoTxt.text, m.teletransportext.text));
    }

    [Fact]
    public void Extras_etiquetas_y_panel_de_noticias_nuevo()
    {
        Guardar(1, "JuegoTerminado", "persecucionUnlock");
        DataMenu d = Menu(0.1f, true).datos;
        Assert.True(d.botonExtras.interactable);
        Assert.False(d.Noticias.activeSelf);
        // The news panel is hidden at 0.1 s and open by 1.1 s, and the new title is stored under
        // "noticias3".
        Motor.Correr(1f);
        Assert.True(d.Noticias.activeSelf);
        Assert.Equal("Nueva actualización", PlayerPrefs.GetString("noticias3"));
        Assert.Equal(new[] { "VOLVER A JUGAR PERSECUCIÓN", "(Completar el juego)", "?????????" }, new[] { d.persecuText.text, d.banaVsMomo.text, d.hardcore.text });
    }

    [Fact]
    public void Panel_de_noticias_solo_con_un_titulo_nuevo()
    {
        // Builds a menu and overrides tituloNoticias before the 1 s check, so the title decides
        // whether the panel opens.
        bool Abre(string titulo)
        {
            MenuPrincipal e = Menu();
            e.datos.tituloNoticias = titulo;
            Motor.Correr(1f);
            return e.menu.noticias.activeSelf;
        }
        // An empty title and the no-connection text neither open the panel nor get stored.
        Assert.False(Abre(""));
        Assert.False(Abre("no tenes internet"));
        Assert.Equal("", PlayerPrefs.GetString("noticias3"));
        // A new title opens the panel once and is saved; the same title on the next build stays
        // closed.
        Assert.True(Abre("A"));
        Assert.False(Abre("A"));
        Assert.Equal("A", PlayerPrefs.GetString("noticias3"));
    }

    [Fact]
    public void Noticias_y_tabla_desde_el_servidor()
    {
        MenuPrincipal e = Menu(0.1f, true);
        Noticias n = e.noticias;
        Assert.Equal(Enumerable.Range(1, 7).Select(i => "jugador" + i), n.username.Select(t => t.text));
        Assert.Equal(new[] { "02:31", "02:47", "03:05", "03:12", "03:40", "04:02", "04:19" }, n.tiempo.Select(t => t.text));
        Assert.Equal(("Nueva actualización", "Se agregó el modo persecución.", "https://discord.example/invitacion", "Nueva actualización"),
            (Privado<TextMeshProUGUI>(n, "uiTituloText").text, Privado<TextMeshProUGUI>(n, "uiDescripcionText").text, n.discordString, e.datos.tituloNoticias));
        // The downloaded image keeps the exact bytes of imagen.png in the content folder.
        Assert.Equal(File.ReadAllBytes(new Uri(contenido + "/imagen.png").LocalPath), ((Texture2D)Privado<RawImage>(n, "uiRawImage").texture).datos);
    }

    [Fact]
    public void Sin_servidor_textos_intactos_y_sin_videos_no_suena_nada()
    {
        MenuPrincipal e = MenuPrincipal.Construir();
        TextMeshProUGUI titulo = Privado<TextMeshProUGUI>(e.noticias, "uiTituloText");
        // Placeholder texts that a failed load should leave untouched.
        titulo.text = e.noticias.username[0].text = e.noticias.tiempo[6].text = "Cargando";
        Motor.Correr(1.1f);
        Assert.Equal(new[] { "Cargando", "Cargando", "Cargando" }, new[] { titulo.text, e.noticias.username[0].text, e.noticias.tiempo[6].text });
        // All three requests fail, each logging one "Error de conexión".
        Assert.Equal(3, Motor.Registro.Count(l => l == "Error de conexión"));
        Assert.Equal((false, null, false), (e.menu.noticias.activeSelf, e.video.GetComponent<VideoPlayer>().url, e.video.GetComponent<VideoPlayer>().isPlaying));
        Assert.Empty(e.links.listaLinks);

        string vacia = Path.Combine(datos, "vacia.json");
        // A video list whose Name array is empty: no url is set, nothing plays, and a warning is
        // logged.
        File.WriteAllText(vacia, "{\"Name\":[]}");
        e = MenuPrincipal.Construir();
        Motor.Asignar(e.video, "jsonURL", "file://" + vacia);
        Motor.Correr(6f);
        Assert.Equal((null, false), (e.video.GetComponent<VideoPlayer>().url, e.video.GetComponent<VideoPlayer>().isPlaying));
        Assert.Contains("Warning: No hay clips de video disponibles.", Motor.Registro);
    }

    [Fact]
    public void Cada_video_una_vez_por_vuelta_y_lista_de_enlaces()
    {
        MenuPrincipal e = Menu(2.5f, true);
        VideoPlayer v = e.video.GetComponent<VideoPlayer>();
        var vistos = new List<string>();
        // The video is sampled every 5 s, six times in all.
        for (int i = 0; i < 6; i++)
        {
            Assert.True(v.isPlaying);
            vistos.Add(v.url);
            Motor.Correr(5f);
        }
        var urls = Enumerable.Range(1, 3).Select(i => $"https://contenido.example/videos/menu{i}.mp4");
        // Sorting each half shows each of the three videos plays once in the first round and once
        // in the second.
        Assert.Equal(urls, vistos.Take(3).OrderBy(u => u));
        Assert.Equal(urls, vistos.Skip(3).OrderBy(u => u));
        Assert.Equal(new[] { "https://downloads.example/parche1.zip", "https://downloads.example/parche2.zip" }, e.links.listaLinks);
    }

    [Fact]
    public void Ajustes_guardados_se_aplican_y_los_cambios_se_guardan()
    {
        Guardar(0, "PantallaCompleta", "Video");
        Guardar(1, "SinFiltros", "PREF_CALIDAD");
        // Resolution index 4 reads "1366x768"; with no saved key the label is "1280x720".
        PlayerPrefs.SetInt("ResolucionDropdown", 4);
        PlayerPrefs.SetFloat("volumenNuevo", 50);
        PlayerPrefs.SetFloat("Sensibilidad", 30);
        Configuraciones c = MenuPrincipal.Construir().config;
        c.fps = Objeto("jugador", false).AddComponent<SC_FPSController>();
        Motor.Correr(0.1f);
        Assert.Equal(new[] { "Pantalla Completa: No", "Con Filtros", "Videos del Menú: No", "1366x768" }, Ajustes(c));
        // SinFiltros 1 means "Con Filtros" here: post-processing, scanlines and psx are enabled,
        // while fullscreen and the menu video are off.
        Assert.Equal(new[] { false, true, true, true, false }, Aplicados(c));
        Assert.Equal((1, 50f, 30f), (QualitySettings.GetQualityLevel(), c.sliderVolumen.value, c.sliderSensibilidad.value));
        // Volume 50 of 100 gives 20·log10(0.5) ≈ -6.02 dB, and 100 gives 0 dB.
        Assert.Equal(-6.02f, Db(), 2);
        // Sensitivity maps to lookSpeed at 0.015 per unit: 30 → 0.45 and 90 → 1.35.
        Assert.Equal(0.45f, c.fps.lookSpeed, 4);
        c.sliderVolumen.value = 100;
        c.sliderSensibilidad.value = 90;
        Assert.Equal(0f, Db(), 3);
        Assert.Equal(1.35f, c.fps.lookSpeed, 4);
        // Each click flips its setting and label, and the applied flags follow.
        Motor.Clic(c.botonPantallaCompleta); Motor.Clic(c.botonSinFiltros); Motor.Clic(c.botonVideo);
        Assert.Equal(new[] { "Pantalla Completa: Si", "Sin Filtros", "Videos del Menú: Si" }, Ajustes(c).Take(3));
        Assert.Equal(new[] { true, false, false, false, true }, Aplicados(c));
        Reabrir();
        Assert.Equal((100f, 90f), (PlayerPrefs.GetFloat("volumenNuevo"), PlayerPrefs.GetFloat("Sensibilidad")));
        Assert.Equal(new[] { 1, 0, 1 }, Enteros("PantallaCompleta", "SinFiltros", "Video"));
    }

    [Fact]
    public void Primer_arranque_usa_los_valores_por_defecto()
    {
        Configuraciones c = Menu().config;
        Assert.Equal(new[] { "Pantalla Completa: Si", "Sin Filtros", "Videos del Menú: Si", "1280x720" }, Ajustes(c));
        Assert.Equal(new[] { true, false, false, false, true }, Aplicados(c));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(0f, Db(), 3);
        c.sliderSensibilidad.value = 50;
        // No controller is assigned to c.fps here, and moving the slider leaves "Sensibilidad"
        // unsaved.
        Assert.False(PlayerPrefs.HasKey("Sensibilidad"));
    }

    [Fact]
    public void Texto_e_imagen_al_ritmo_y_posicion_con_video()
    {
        var b = Nuevo<ChangeTextOnBPM>();
        b.textMeshProUGUI = Texto();
        b.textStrings = new[] { "a", "b", "c" };
        b.anim = Nuevo<Animator>();
        b.imagen = Nuevo<Image>();
        b.imagenStrings = new[] { new Sprite(), new Sprite(), new Sprite() };
        b.rectTexto = Nuevo<RectTransform>();
        b.videoImg = Objeto("video");
        b.videoPlayer = Nuevo<VideoPlayer>();
        Motor.Correr(0.9f);
        // Nothing happens before 0.9 s; "ritmoTexto" starts by 1.1 s.
        Assert.Equal((null, false), (b.anim.estado, b.videoImg.activeSelf));
        Motor.Correr(0.2f);
        Assert.Equal("ritmoTexto", b.anim.estado);
        Motor.Correr(0.8f);
        // The state time nears 1 by 1.9 s and wraps near 0 by 2.1 s, so the beat loop runs about
        // one second.
        Assert.InRange(b.anim.tiempoEstado, 0.8f, 1f);
        Motor.Correr(0.2f);
        Assert.InRange(b.anim.tiempoEstado, 0f, 0.2f);
        // Every 4 s, the text and the sprite move on together to the next index, wrapping 1, 2, 0.
        foreach (int i in new[] { 1, 2, 0 })
        {
            Motor.Correr(4f);
            Assert.Equal((b.textStrings[i], b.imagenStrings[i]), (b.textMeshProUGUI.text, b.imagen.sprite));
        }
        b.CambiarTextPos();
        // CambiarTextPos plays the video, shows its image and moves the text to y -228;
        // VolverTextPos undoes all three.
        Assert.Equal((true, true, -228f), (b.videoPlayer.isPlaying, b.videoImg.activeSelf, b.rectTexto.anchoredPosition.y));
        b.VolverTextPos();
        Assert.Equal((false, false, 0f), (b.videoPlayer.isPlaying, b.videoImg.activeSelf, b.rectTexto.anchoredPosition.y));
    }
}
