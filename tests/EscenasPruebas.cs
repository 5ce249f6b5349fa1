/*
 * Scene-level tests drive game components through a simulated clock (Motor.Correr advances
 * seconds, Motor.Frame one frame) and then check the active scene, PlayerPrefs values, clips
 * played and which objects are active or destroyed. The static helpers build fixtures: trigger
 * zones, a player box, chase data, the chasing agent, shooters, the dialog and game-over objects.
 * Each test fills the public fields by hand before it advances time, so the components find them
 * when they start. Time steps in the asserts are paired to sit just before and just after a delay,
 * such as 0.9 s then 0.2 s more around a one-second wait.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class EscenasPruebas : Prueba
{
    /// <summary>
    /// Asserts on this name are how the tests see whether a transition loaded its scene.
    /// </summary>
    static string Escena => SceneManager.GetActiveScene().name;
    static AudioClip Clip() => new AudioClip();
    static void Correr(float segundos) => Motor.Correr(segundos);
    static void Espacio() => Motor.Pulsar(KeyCode.Space);
    /// <summary>
    /// A box at (0, 0, z); a player box built by Jugador with the same z overlaps it, which is how
    /// the tests set off contacts.
    /// </summary>
    static GameObject Zona(float z = 0) => Caja(new Vector3(0, 0, z), Vector3.one, "Untagged", true).gameObject;
    static BoxCollider Jugador(float z = 0)
    {
        // The "Player" tag is what the zones and hazards in these tests react to.
        BoxCollider c = Caja(new Vector3(0, 0, z), Vector3.one, "Player");
        // A kinematic Rigidbody lets Unity report trigger contacts for this box without physics
        // moving it.
        c.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        return c;
    }
    static int P(string clave) => PlayerPrefs.GetInt(clave);
    static void Ve(DokiDokiDialog d, string linea) => Assert.Equal(linea, d.texto1.text);
    /// <summary>
    /// An empty monika.chr in the data folder; tests that call this take the file-present branch,
    /// and Sin_monika_chr runs without it.
    /// </summary>
    void Chr() => File.WriteAllText(Path.Combine(datos, "monika.chr"), "");

    static DataPersecucion Persecucion()
    {
        // tutorialBox starts hidden and llave starts alive, so the tests can see the chase data
        // turn the tutorial on or destroy the key.
        var d = Nuevo<DataPersecucion>(); d.tutorialBox = Objeto("tuto", false); d.llave = Objeto("llave");
        return d;
    }

    static NavMeshAgent Xokas(Transform jugador)
    {
        var x = Nuevo<XokasAI>("xokas");
        x.transform.position = new Vector3(20, 0, 0);
        // The agent starts 20 units along x. The expected speeds below are doubleSpeed 4 and
        // doubleAngle 200; on a link they are 1 and 50, which equal half of normalSpeed and
        // normalAngle.
        x.player = jugador; x.maxDistance = 5; x.normalSpeed = 2; x.doubleSpeed = 4; x.normalAngle = 100; x.doubleAngle = 200;
        return x.gameObject.AddComponent<NavMeshAgent>();
    }

    [Fact]
    public void Persecucion_tutorial_llave_xokas_y_cinematica()
    {
        // Level 4 together with JuegoTerminado 1 is the case where the tutorial shows and the key
        // stays.
        PlayerPrefs.SetInt("Level", 4); PlayerPrefs.SetInt("JuegoTerminado", 1);
        var d = Persecucion();
        var cc = Objeto("fps", true, "Player").AddComponent<CharacterController>();
        NavMeshAgent x = Xokas(cc.transform);
        var c = Zona(10).AddComponent<cinematicaPersecucion2>();
        c.cinematicaPersecucion2Object = c.gameObject;
        c.timelineDirector = Nuevo<PlayableDirector>(); c.timelineDirector.duration = 2;
        c.objetoTimeLine = c.timelineDirector.gameObject; c.objetoFPS = cc.gameObject; c.fpsCC = cc; c.Xokas = x.gameObject;
        c.nickiNicole = Objeto("nicki"); c.palancaReal = Objeto("palanca"); c.exitDoorReal = Objeto("puerta");
        c.objetoBana = Nuevo<Animator>("bana").gameObject;
        c.nuevoAnimatordeBana = Nuevo<Animator>(); c.nuevoAnimatordeBana.runtimeAnimatorController = new RuntimeAnimatorController();
        c.musica = Nuevo<AudioSource>(); c.sirena = Nuevo<AudioSource>(); c.musicaPersecucion2 = Clip();
        c.sirenasAnim = new[] { Nuevo<Animator>() };
        c.fpsCheckpoint = Objeto("checkpoint").transform; c.fpsCheckpoint.position = new Vector3(50, 0, 0);
        c.fade = Fundido();
        // A short run lets every component start before the first checks.
        Correr(0.1f);
        Assert.True(d.tutorialBox.activeSelf && d.llave != null);
        Assert.Equal(4f, x.speed);
        // Moving the controller to z 10 puts it inside the cutscene zone, and one frame is enough
        // to set the cutscene off: Level becomes 5 and the player, agent and lever are hidden.
        cc.transform.position = new Vector3(0, 0, 10);
        Motor.Frame();
        Assert.Equal(5, P("Level"));
        Assert.False(cc.gameObject.activeSelf || x.gameObject.activeSelf || c.palancaReal.activeSelf);
        // The timeline lasts 2 s, so 2.1 s passes its end: objects come back, the player is placed
        // at the checkpoint (50, 0, 0), music and siren play, and Bana's animator gets the new
        // controller.
        Correr(2.1f);
        Assert.True(cc.gameObject.activeSelf && x.gameObject.activeSelf && c.exitDoorReal.activeSelf);
        Assert.Equal(new Vector3(50, 0, 0), cc.transform.position);
        Assert.True(c.musica.isPlaying && c.sirena.isPlaying);
        Assert.Equal((c.musicaPersecucion2, "animacionSirena"), (c.musica.clip, c.sirenasAnim[0].estado));
        Assert.Same(c.nuevoAnimatordeBana.runtimeAnimatorController, c.objetoBana.GetComponent<Animator>().runtimeAnimatorController);
        // Destroyed Unity objects compare equal to null, so this checks that the cutscene object,
        // nicki and the timeline object were removed.
        Assert.True(c == null && c.nickiNicole == null && c.objetoTimeLine == null);
        var t = Nuevo<funcionesTransicion>(); t.fad = c.fade; t.introPersecucion = true;
        // With introPersecucion set, Fuera fades and loads the chase scene within 1.1 s.
        t.Fuera(); Correr(1.1f);
        Assert.Equal("EscenaPersecucion", Escena);
    }

    [Fact]
    public void Persecucion_sin_juego_terminado_sin_llave_y_en_enlaces_a_media_velocidad()
    {
        // Level 5 without JuegoTerminado is the other case: the key is destroyed and the tutorial
        // stays hidden.
        PlayerPrefs.SetInt("Level", 5);
        var d = Persecucion();
        NavMeshAgent x = Xokas(Objeto("jugador").transform);
        var b = Nuevo<NavMeshAgent>("bana"); b.speed = 3; b.gameObject.AddComponent<NavMeshLinkSpeedControl>();
        // Both agents are marked as being on an off-mesh link, which is when the slow values are
        // expected.
        x.isOnOffMeshLink = b.isOnOffMeshLink = true;
        Correr(0.1f);
        Assert.True(d.llave == null && !d.tutorialBox.activeSelf);
        // Bana's 3 drops to 1.5, half its speed, while the chasing agent gets 1 and 50.
        Assert.Equal((1f, 50f, 1.5f), (x.speed, x.angularSpeed, b.speed));
        x.isOnOffMeshLink = b.isOnOffMeshLink = false;
        Motor.Frame();
        // Once off the link, the full values come back, including Bana's own 3, so the slowed
        // speed is not kept.
        Assert.Equal((4f, 200f, 3f), (x.speed, x.angularSpeed, b.speed));
        var t = Nuevo<funcionesTransicion>(); t.fad = Fundido();
        // With EsEfecto also set, the fade gets an empty entraEscena and the game goes to
        // MainMenu, not the chase scene.
        t.EsEfecto = t.introPersecucion = true;
        Motor.Frame(); t.Fuera(); Correr(1.1f);
        Assert.Equal(("", "MainMenu"), (t.fad.entraEscena, Escena));
    }

    static EnemigoCounter Tirador(bool rafaga)
    {
        // Each shooter sits in a zone at the origin, so a player box at z 0 is inside its range.
        var e = Zona().AddComponent<EnemigoCounter>();
        var d = e.gameObject.AddComponent<DisparadorBala>(); d.vientoPos = Objeto("boca");
        // Gravity is off on the bullet prefab so its velocity can be compared exactly, here (0, 0,
        // 10).
        d.prefabBala = Motor.Prefab("bala"); d.prefabBala.tag = "Bala"; d.prefabBala.AddComponent<Rigidbody>().useGravity = false;
        e.audioSource = e.gameObject.AddComponent<AudioSource>(); e.disparoM4A1 = Clip(); e.headshot = Clip();
        e.animArma = Nuevo<Animator>(); e.markerObj = Objeto("marca", false);
        // The shooter waits retrasoSegundos 1 with offsetSegundos 0.2; rafaga picks burst fire.
        e.retrasoSegundos = 1; e.offsetSegundos = 0.2f; e.rafaga = rafaga;
        return e;
    }

    [Fact]
    public void Disparos_granada_y_explosion_que_mata_al_tocarla()
    {
        EnemigoCounter uno = Tirador(false), rafaga = Tirador(true);
        var ef = Motor.Prefab("efecto"); ef.tag = "Efecto";
        ef.AddComponent<AudioSource>(); ef.AddComponent<ParticleSystem>(); ef.AddComponent<BoxCollider>().isTrigger = true;
        ef.AddComponent<MuertePorColisionExplosion>();
        var g = Nuevo<ExplosionGranada>(); g.explosion = ef; g.explosivo = Clip(); g.transform.position = new Vector3(0, 0, 30);
        // No player exists yet, so within 1.5 s the shooters fire on their own: the single shooter
        // plays two shots, the burst one plays one, and six Bala objects exist between the two.
        Correr(1.5f);
        Assert.Equal(2, uno.audioSource.disparos.Count); Assert.Single(rafaga.audioSource.disparos);
        // Burst fire plays "armadispara" at animator speed 2.
        Assert.Equal(("armadispara", 2f), (rafaga.animArma.estado, rafaga.animArma.speed));
        GameObject[] balas = GameObject.FindGameObjectsWithTag("Bala");
        Assert.Equal(6, balas.Length); Assert.Equal(new Vector3(0, 0, 10), balas[0].GetComponent<Rigidbody>().velocity);
        // Explosion removes the grenade and spawns a single effect that plays explosivo and starts
        // its particles.
        g.Explosion(); Motor.Frame();
        GameObject e = GameObject.FindGameObjectsWithTag("Efecto").Single();
        Assert.True(g == null);
        Assert.Equal(new[] { g.explosivo }, e.GetComponent<AudioSource>().disparos); Assert.True(e.GetComponent<ParticleSystem>().isPlaying);
        // A player box at z 30, where the grenade was, touches the effect's trigger and the next
        // frame loads GameOver.
        Jugador(30);
        Motor.Frame();
        Assert.Equal("GameOver", Escena);
    }

    [Fact]
    public void Explosion_tardia_no_mata_y_el_tirador_mata_al_jugador_en_su_zona()
    {
        // The hazard is placed before any player exists; a player added 0.6 s later does not end
        // the game.
        var h = Zona(30).AddComponent<MuertePorColisionExplosion>();
        Correr(0.6f);
        var j = Jugador(30);
        // By 6.4 s the hazard still exists and the scene is still MainMenu; by 6.6 s it is
        // destroyed.
        Correr(5.8f);
        Assert.True(h != null && Escena == "MainMenu");
        Correr(0.2f);
        Assert.True(h == null);
        j.transform.position = Vector3.zero;
        EnemigoCounter e = Tirador(false);
        // After 0.3 s the shooter has seen the player, shows its marker and has played the M4A1
        // shot and then the headshot, yet the scene has not changed.
        Correr(0.3f);
        Assert.True(e.playerDetected && e.markerObj.activeSelf);
        Assert.Equal(new[] { e.disparoM4A1, e.headshot }, e.audioSource.disparos);
        Assert.Equal("MainMenu", Escena);
        // GameOver follows within another 0.3 s, so the scene change comes after the sounds.
        Correr(0.3f);
        Assert.Equal("GameOver", Escena);
    }

    [Fact]
    public void Avisos_del_chat_salen_y_la_intro_marca_loloUnaVez()
    {
        var l = Nuevo<lolo>(); l.audioSource = Nuevo<AudioSource>(); l.clip = Clip(); l.quehacelolo = Clip();
        Transform chat = (l.parentObject = Objeto("chat")).transform;
        var n = l.notificacionPrefab = Motor.Prefab("notificacion");
        // The notification prefab removes itself when "sale" reaches 0.5 s and fires its Destruir
        // event.
        n.AddComponent<loloCode>(); n.AddComponent<Animator>().AgregarEvento("sale", 0.5f, "Destruir");
        Texto().transform.SetParent(n.transform);
        Motor.Frame();
        // Mensaje plays l.clip once and puts a notification holding the text under the chat
        // parent.
        l.Mensaje("hola", 1);
        Assert.Equal(new[] { l.clip }, l.audioSource.disparos);
        Assert.Equal("hola", chat.GetChild(0).GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        // After the 1 s given to Mensaje the notification plays "sale"; 0.5 s later the event has
        // destroyed it and the chat has no children.
        Correr(1.1f);
        Assert.Equal("sale", chat.GetChild(0).GetComponent<Animator>().estado);
        Correr(0.5f);
        Assert.Equal(0, chat.childCount);
        l.StartCoroutine(l.intro());
        // The intro does not mark loloUnaVez by 46 s but has by 47 s. By then 12 clips have
        // played, counting the one from Mensaje.
        Correr(46);
        Assert.Equal(0, P("loloUnaVez"));
        Correr(1);
        Assert.Equal((1, 12), (P("loloUnaVez"), l.audioSource.disparos.Count));
    }

    [Fact]
    public void Creditos_guardan_y_vuelven_al_menu()
    {
        PlayerPrefs.SetInt("moneda7", 4);
        // The player box overlaps this zone at the origin, so the first frame loads "Final".
        Zona().AddComponent<ColisionSaltaEscena>().cargarEscena = "Final";
        Jugador();
        // Motor.Escenas maps a scene name to a builder that fills the scene once it loads.
        Motor.Escenas["Final"] = () => { Zona().AddComponent<CreditosTrigger>(); Jugador(); };
        Motor.Escenas["CinematicaCreditos"] = () =>
        {
            var d = Nuevo<PlayableDirector>(); d.duration = 3; d.Play();
            Nuevo<CreditosDATA>().playableDirector = d;
        };
        Motor.Frame();
        Assert.Equal("Final", Escena);
        // Within 0.04 s of Final the credits trigger sets moneda7 to 0, Level to 3 and
        // JuegoTerminado to 1.
        Correr(0.04f);
        Assert.Equal((0, 3, 1), (P("moneda7"), P("Level"), P("JuegoTerminado")));
        // CinematicaCreditos loads within 2.94 s, and its 3 s director sends the game to MainMenu.
        Correr(2.9f);
        Assert.Equal("CinematicaCreditos", Escena);
        Correr(0.2f);
        Assert.Equal("MainMenu", Escena);
    }

    static LineasDialogo L(string t, bool sil = false, bool video = false, bool muerte = false) =>
        new LineasDialogo { linea1 = t, isSilencio = sil, Video = video, Muerte = muerte };

    /// <summary>
    /// Each group gets a leading "-" line, so the lines passed in start at index 1.
    /// </summary>
    static GrupoLineasDialogo G(params LineasDialogo[] l) => new GrupoLineasDialogo { lineasDialogo = l.Prepend(L("-")).ToList() };

    static DokiDokiDialog Doki(params LineasDialogo[] g0)
    {
        var d = Nuevo<DokiDokiDialog>();
        // Group 0 holds the test's lines, groups 1 to 10 hold one silent line each, "g1" to "g10",
        // and group 11 holds the death lines m1 and m2 and then m3.
        d.lineasDialogo = new List<GrupoLineasDialogo> { G(g0) };
        for (int i = 1; i <= 10; i++) d.lineasDialogo.Add(G(L("g" + i, true)));
        d.lineasDialogo.Add(G(L("m1", muerte: true), L("m2", muerte: true), L("m3")));
        // texto2 and texto3 share one text object; only texto1 is asserted on.
        d.texto1 = Texto(); d.texto2 = d.texto3 = Texto();
        d.Dialogo = Objeto("dialogo", false);
        d.dialogoAnim = d.Dialogo.AddComponent<Animator>();
        // The dialog animator fires Termino 0.2 s into "dialogAnim", through DialogAnimEvent,
        // which is what lets Space advance.
        d.dialogoAnim.AgregarEvento("dialogAnim", 0.2f, "Termino"); d.dialogoAnim.Play("dialogAnim");
        d.Dialogo.AddComponent<DialogAnimEvent>().doki = d;
        d.monikaImagen = d.imagenDialog = Nuevo<Image>();
        d.Monika = Objeto("monika", false); d.monikaAnim = d.Monika.AddComponent<Animator>();
        d.audioSource = Nuevo<AudioSource>();
        d.monikaMuerte = Clip(); d.monikaMuerteCancion = Clip(); d.clipTransicion = Clip();
        d.videoObj = Objeto("video", false);
        // A one-second video clip, so a video line ends in about 1 s.
        d.videoPlayer = d.videoObj.AddComponent<VideoPlayer>(); d.videoPlayer.clip = new VideoClip { length = 1 };
        d.transicion = Objeto("transicion");
        // An empty entraEscena keeps the fade from loading a scene.
        d.fade = Fundido(); d.fade.entraEscena = "";
        return d;
    }

    [Fact]
    public void Dialogo_abre_avanza_y_el_silencio_sortea_grupos_sin_repetir()
    {
        Chr();
        var d = Doki(L("hola"), L("sil", true));
        // With monika.chr present, by 7.9 s monikaUnlock is 1, the transition object is destroyed
        // and Monika shows, but the text is still empty.
        Correr(7.9f);
        Assert.Equal(1, P("monikaUnlock"));
        Assert.True(d.transicion == null && d.Monika.activeSelf); Ve(d, "");
        Correr(0.4f);
        Ve(d, "hola");
        // Space moves on to the silent line, which hides the dialog box.
        Espacio();
        Ve(d, "sil"); Assert.False(d.Dialogo.activeSelf);
        Correr(5.9f);
        Ve(d, "sil");
        var grupos = new List<int>();
        // From 9 s after the silent line, and then every 6 s, another silent group is shown; nine
        // draws are all distinct and within 1 to 10, so groups do not repeat.
        for (Correr(3.1f); grupos.Count < 9; Correr(6))
        {
            grupos.Add(d.indexGrupo);
            Assert.Equal("g" + d.indexGrupo, d.texto1.text);
        }
        Assert.Equal(9, grupos.Distinct().Count()); Assert.All(grupos, g => Assert.InRange(g, 1, 10));
    }

    [Fact]
    public void Dialogo_espacio_no_avanza_antes_de_Termino_ni_en_la_ultima_linea()
    {
        Chr();
        var d = Doki(L("a"), L("b"));
        Correr(8.05f);
        // The first Space comes before Termino and is ignored; the next one advances to "b".
        Espacio(); Ve(d, "a");
        Espacio(); Ve(d, "b");
        // "b" is the last line, so Space leaves it there.
        Correr(1); Espacio();
        Ve(d, "b");
    }

    [Fact]
    public void Dos_videos_seguidos_avanzan_una_linea_cada_uno()
    {
        Chr();
        var d = Doki(L("a"), L("v1", video: true), L("v2", video: true), L("tras"), L("otra"));
        // Space on a video line hides the dialog, shows the video and lowers the volume to 0.1.
        Correr(8.3f); Espacio();
        Assert.False(d.Dialogo.activeSelf); Assert.True(d.videoObj.activeSelf); Assert.Equal(0.1f, d.audioSource.volume);
        // After about 1 s of clip each video moves exactly one line: v1 to v2, then v2 to "tras".
        Correr(1.6f); Ve(d, "v2");
        Correr(1.6f);
        Ve(d, "tras");
        // A text line brings the dialog back and restores volume 1; "tras" then waits for Space.
        Assert.True(d.Dialogo.activeSelf && !d.videoObj.activeSelf); Assert.Equal(1f, d.audioSource.volume);
        Correr(2); Ve(d, "tras");
    }

    static MonikaGameOver GameOver()
    {
        var g = Nuevo<MonikaGameOver>(); g.audioSource = Nuevo<AudioSource>(); g.clip = Clip();
        g.botonReiniciar = Objeto("reiniciar"); g.botonSalir = Objeto("salir");
        g.animacionText = Nuevo<Animator>(); g.monika = Objeto("monika", false);
        return g;
    }

    [Fact]
    public void Sin_monika_chr_final_del_grupo_11_con_un_solo_fundido_y_sin_game_over()
    {
        PlayerPrefs.SetInt("moneda7", 4);
        var d = Doki(L("a"), L("b"));
        var g = GameOver();
        // Without monika.chr the dialog jumps to group 11 by 8.3 s: "m1" with the "muerte" state,
        // the death song playing and moneda7 reset to 0.
        Correr(8.3f);
        Assert.Equal((11, "m1", "muerte"), (d.indexGrupo, d.texto1.text, d.monikaAnim.estado));
        Assert.True(d.audioSource.clip == d.monikaMuerteCancion && d.audioSource.isPlaying && P("moneda7") == 0);
        Espacio();
        Ve(d, "m2");
        Correr(1.1f);
        // After m2, monikaMuerte and then clipTransicion play, and the fade ends fully opaque.
        Assert.Equal(new[] { d.monikaMuerte, d.clipTransicion }, d.audioSource.disparos);
        Assert.Equal(1f, d.fade.GetComponent<Image>().color.a);
        // The game-over screen is untouched here: its text has no state, its exit button remains
        // and the game has not quit.
        Assert.True(g.animacionText.estado == null && g.botonSalir != null && !Motor.Salio);
    }

    [Fact]
    public void Con_monika_chr_texto_maldito_sin_botones_monika_y_cierra()
    {
        Chr();
        var g = GameOver();
        Motor.Frame();
        // With monika.chr present the game-over screen plays the cursed text and removes both
        // buttons at once.
        Assert.Equal("textoEliminado_cursed", g.animacionText.estado);
        Assert.True(g.botonReiniciar == null && g.botonSalir == null);
        Correr(1.9f);
        // Its clip plays by 1.9 s, Monika shows by 4.4 s, and the game quits by 6.4 s.
        Assert.Equal(new[] { g.clip }, g.audioSource.disparos);
        Correr(2.5f);
        Assert.True(g.monika.activeSelf && !Motor.Salio);
        Correr(2);
        Assert.True(Motor.Salio);
    }

    [Fact]
    public void Fundido_fondo_que_avanza_seguidor_boton_y_destruir_por_animacion()
    {
        var f = Fundido(); var img = f.GetComponent<Image>(); f.fadeinStart = true; f.canvas = Nuevo<Canvas>();
        var fondo = Nuevo<Image>("fondo").gameObject.AddComponent<fondoNotLikeThis>();
        // velocidad is private, so it is set through Motor.Asignar; the texture offset grows by it
        // each second.
        Motor.Asignar(fondo, "velocidad", new Vector2(1, 0.5f));
        Material m = fondo.GetComponent<Image>().material;
        var s = Nuevo<SeguirRotacion>(); Transform b = s.objetoAseguir = Objeto("blanco").transform;
        b.position = new Vector3(1, 2, 3); b.rotation = Quaternion.Euler(0, 90, 0);
        var y = Nuevo<YPosGUI>(); var r = y.objBotonRectTransform = Objeto("boton").AddComponent<RectTransform>();
        // YPosGUI keeps the button's x and sets y to posicionY, giving (5, -40).
        r.anchoredPosition = new Vector2(5, 7); y.posicionY = -40;
        var dp = Nuevo<DestruirPorAnimacion>(); var an = dp.gameObject.AddComponent<Animator>();
        an.AgregarEvento("fin", 0.5f, "Destruir"); an.Play("fin");
        Motor.Frame();
        // The offset is read after the first frame, so 1.1 s more should add (1, 0.5) × 1.1 =
        // (1.1, 0.55).
        Vector2 o = m.mainTextureOffset;
        Assert.Equal(new Vector2(5, -40), r.anchoredPosition);
        Assert.Equal(b.position, s.transform.position);
        // The position is copied right away, but the rotation only turns part of the 90° in one
        // frame.
        Assert.InRange(Quaternion.Angle(s.transform.rotation, b.rotation), 75, 85);
        Correr(0.5f);
        // Halfway through the fade-in the canvas sorts at 800 and alpha is about 0.5; by 1.1 s
        // alpha is 0 and the order is back to 0.
        Assert.Equal(800, f.canvas.sortingOrder); Assert.InRange(img.color.a, 0.4f, 0.6f);
        Assert.True(dp == null);
        Correr(0.6f);
        Assert.Equal((0f, 0), (img.color.a, f.canvas.sortingOrder));
        Assert.InRange((o + new Vector2(1.1f, 0.55f) - m.mainTextureOffset).magnitude, 0, 1e-3f);
        Assert.True(Quaternion.Angle(s.transform.rotation, b.rotation) < 1);
    }
}
