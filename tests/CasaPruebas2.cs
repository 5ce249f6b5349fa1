/*
 * Each test builds a fresh Casa with Casa.Construir, attaches the components under test to new
 * objects, places them with Delante or Caja, then steps time with Frame, Correr, Clic and Pulsar.
 * It asserts on fields, prompt texts, PlayerPrefs keys and the active scene. Helpers such as Bola,
 * Armario, Fuente, Entrega and Abuela wire every reference a component reads, so each test only
 * sets what it varies. Tests that call Reabrir and build again read back PlayerPrefs values
 * written by the first build, such as moneda7.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Motor;

/// <summary>House jobs: bed, shovel, wardrobe and coin, Rubius door, fountain, delivery, levels, granny, red ball.</summary>
public class CasaPruebas2 : Prueba
{
    /// <summary>
    /// Far-off position used to park an object so that a later Delante target is the one in front
    /// of the camera, as with the wardrobe before the coin and the door before the key.
    /// </summary>
    static readonly Vector3 lejos = new Vector3(0, 0, -100);
    /// <summary>
    /// Prompt written by the house's agarre; most tests match a substring of it, while the shovel
    /// test compares whole strings.
    /// </summary>
    static string Aviso(Casa c) => c.agarre.textMeshPro.text;

    /// <summary>
    /// Gives the camera a second trigger with its own fresh text and returns that text, so
    /// assertions read this trigger's prompt and not agarre's.
    /// </summary>
    static TextMeshProUGUI Rayo2(Casa c) => c.camara.gameObject.AddComponent<CollisionTrigger2>().textMeshPro = Texto();


    /// <summary>
    /// Builds a trigger box holding a JumpscareRedBall and wires its animator, sound, hidden light,
    /// bed and scare point; EnemyTransform is the ball's own transform, and the size argument can
    /// stretch the box along z to reach the bed.
    /// </summary>
    static JumpscareRedBall Bola(Casa c, Vector3 lugar, Vector3 tamano)
    {
        var j = Caja(lugar, tamano, "Untagged", true).gameObject.AddComponent<JumpscareRedBall>();
        j.bola = j.gameObject.AddComponent<Animator>(); j.audioSource = j.gameObject.AddComponent<AudioSource>();
        j.redballJumpscare = new AudioClip(); j.luz = Objeto("luz", false); j.camaObject = c.cama; j.EnemyTransform = j.transform;
        (j.jumpscareTransform = Objeto("susto").transform).position = new Vector3(0, 1, -3);
        return j;
    }

    /// <summary>
    /// The Animator goes on the object returned by Delante, so the open and close states appear
    /// there, not on the wardrobe's own object.
    /// </summary>
    static ArmarioObject Armario(Casa c)
    {
        var a = Nuevo<ArmarioObject>(); a.animator = c.Delante("armario", a.gameObject).AddComponent<Animator>(); return a;
    }

    /// <summary>
    /// The coin is bound to the given wardrobe; disparos on its source counts the plays checked
    /// after pickup.
    /// </summary>
    static MonedaObject Moneda(ArmarioObject a)
    {
        var m = Nuevo<MonedaObject>(); m.armario = a; m.audioSource = m.gameObject.AddComponent<AudioSource>(); m.clip = new AudioClip();
        return m;
    }

    [Fact]
    public void Cama_esconde_E_saca_y_la_bola_no_ve_al_escondido()
    {
        // Clicking the bed prompt hides the player: they are moved to escondite and locked in
        // place, and a ball spanning the bed then fails to trigger for a full second. Pressing E
        // restores them to the stored position, and one more frame with the ball still there kills
        // them.
        var c = Casa.Construir(); c.Delante("cama", c.cama.gameObject);
        Frame();
        Assert.Contains("ESCONDERTE", Aviso(c));
        // Saved so the exit can be checked as a return to exactly this position.
        var antes = c.jugador.transform.position; Clic();
        Assert.Equal((true, true, false, c.cama.escondite.position), (c.cama.escondido, c.fps.quieto, c.fps.canMove, c.jugador.transform.position));
        var j = Bola(c, new Vector3(0, .5f, -25), new Vector3(2, 1, 60));
        Correr(1);
        Assert.Contains("para SALIR de la cama", Aviso(c));
        Assert.False(j.unaVez || c.fps.death);
        Pulsar(KeyCode.E);
        Assert.Equal((false, false, true, antes), (c.cama.escondido, c.fps.quieto, c.fps.canMove, c.jugador.transform.position));
        Frame();
        Assert.True(c.fps.death);
    }

    [Fact]
    public void Pala_avisos_y_monika_chr()
    {
        // The shovel's prompt has three stages. With nothing set it says "no tocar.", after
        // moneda7 is stored it says "777 monedas.", and once topo.plata reaches 777 it says
        // "agarrar.". Only the third click writes monika.chr.
        var c = Casa.Construir(); var p = Nuevo<PalaObject>(); p.hudPuzzleTOPO = c.topo; c.Delante("pala", p.gameObject);
        var archivo = Path.Combine(datos, "monika.chr");
        string[] avisos = { "no tocar.", "777 monedas.", "agarrar." };
        for (int i = 0; i < 3; i++)
        {
            if (i == 1) PlayerPrefs.SetInt("moneda7", 1);
            if (i == 2) c.topo.plata = 777;
            // Short run so the prompt reflects the condition changed just above before it is read.
            Correr(.04f);
            Assert.Equal("<color=red>" + avisos[i], Aviso(c));
            Assert.False(File.Exists(archivo));
            Clic();
        }
        // p == null uses Unity's equality, which is true once the shovel has been destroyed by the
        // third click.
        Assert.Equal(("monika", true), (File.ReadAllText(archivo), p == null));
    }

    [Fact]
    public void Armario_y_moneda_guardada()
    {
        var c = Casa.Construir(); var t = Rayo2(c); var a = Armario(c);
        Frame();
        Assert.Contains("abrir el armario", t.text);
        // After two clicks the wardrobe reports open with the armario_abrir state; after one
        // second the prompt turns to closing.
        Clic(); Clic();
        Assert.Equal((true, "armario_abrir"), (a.abierto, a.animator.estado));
        Correr(1);
        Assert.Contains("cerrar el armario", t.text);
        Clic();
        Assert.Equal((false, "armario_cerrar"), (a.abierto, a.animator.estado));
        Correr(1); Clic();
        // With the wardrobe moved away, a click takes the coin. It is destroyed, moneda7 becomes 1
        // and its clip plays once.
        var m = Moneda(a); a.transform.position = lejos; c.Delante("moneda", m.gameObject);
        Frame();
        Assert.Contains("agarrar $7", t.text);
        Clic();
        Assert.Equal((true, 1, 1), (m == null, PlayerPrefs.GetInt("moneda7"), m.audioSource.disparos.Count));
        // After reopening, a coin made for a new wardrobe is gone within 0.04 s, and topo shows 7
        // and "$7". The stored flag both removes the coin and credits its value.
        Reabrir(); c = Casa.Construir(); m = Moneda(Armario(c)); Correr(.04f);
        Assert.Equal((true, 7f, "$7"), (m == null, c.topo.plata, c.topo.plataText.text));
    }

    [Fact]
    public void Armario_con_llave_y_moneda_con_armario_cerrado()
    {
        var c = Casa.Construir(); var t = Rayo2(c); var a = Armario(c);
        Frame();
        // Locking after the first frame clears the prompt. A click neither opens the wardrobe nor
        // sets any animator state.
        a.lockeado = true; Frame();
        Assert.Equal("", t.text);
        Clic();
        Assert.Equal((false, null), (a.abierto, a.animator.estado));
        var m = Moneda(a); a.transform.position = lejos; c.Delante("moneda", m.gameObject);
        Clic();
        // A coin tied to the locked wardrobe cannot be taken: it stays, no prompt shows and
        // moneda7 stays 0.
        Assert.Equal((false, "", 0), (m == null, t.text, PlayerPrefs.GetInt("moneda7")));
    }

    [Fact]
    public void Llave_y_puerta_Rubius()
    {
        var c = Casa.Construir(); var t = Rayo2(c); var p = Nuevo<PuertaRubius>(); var l = Nuevo<LlaveRubius>();
        p.fade = Fundido(); p.escena = "FinalRubius"; l.puertaRubius = p;
        c.Delante("puertaRubius", p.gameObject);
        // Without the key, a click on the door gives no prompt, leaves it shut and keeps MainMenu
        // active after 1.2 s.
        Clic(); Correr(1.2f);
        Assert.Equal(("", false, "MainMenu"), (t.text, p.abierto, EscenaActiva));
        p.transform.position = lejos; c.Delante("llaveRubius", l.gameObject);
        Frame();
        Assert.Contains("para agarrar la", t.text);
        Clic();
        // Taking the key destroys it, sets its llave flag and marks the door abierto, so the next
        // click on the door loads FinalRubius within one second.
        Assert.Equal((true, true, true), (p.abierto, l.llave, l == null));
        c.Delante("puertaRubius", p.gameObject); Frame();
        Assert.Contains("para abrir la PUERTA", t.text);
        Clic(); Correr(1);
        Assert.Equal("FinalRubius", EscenaActiva);
    }

    static FuenteObject Fuente(Casa c)
    {
        // Wires a fountain with every object, sound and timeline it touches. The director runs 10
        // s, and the door starts open so that its closing at the end can be seen.
        var f = Nuevo<FuenteObject>(); c.Delante("fuente", f.gameObject);
        f.agarre = c.agarre; f.fps = c.fps; f.jugador = c.jugador; f.loloo = c.chat; f.fade = Fundido();
        f.donramon = Objeto("donramon", false); f.luzRoja = Objeto("luzRoja", false);
        f.guitarheroHUD = Objeto(); f.linternaLuz = Objeto(); f.canvas = Objeto(); f.notaPuerta = Objeto(); f.flechitaParent = Objeto();
        f.audioSource = Nuevo<AudioSource>(); f.ambiente = Nuevo<AudioSource>();
        f.aguaDrop = new AudioClip(); f.clipFlechita = new AudioClip(); f.ambienteRamon = new AudioClip();
        f.playableDirector = Nuevo<PlayableDirector>(); f.playableDirector.duration = 10;
        f.puerta = Nuevo<PuertaObject>(); f.puerta.puertaAbierta = true; f.flechita = Prefab("flechita");
        return f;
    }

    /// <summary>
    /// Collapses five control flags into their distinct values, with quieto negated so all five
    /// agree. The result [false] means player, canvas and flashlight are hidden and movement is
    /// locked; [true] means all are restored.
    /// </summary>
    static bool[] Control(Casa c, FuenteObject f) => new[] { c.jugador.activeSelf, f.canvas.activeSelf, f.linternaLuz.activeSelf, c.fps.canMove, !c.fps.quieto }.Distinct().ToArray();

    /// <summary>
    /// Puts the item in the hand slot, lets one frame update the prompt, then clicks the fountain.
    /// </summary>
    static void Ofrecer(Casa c, string item) { c.agarre.itemSlot = item; Frame(); Clic(); }

    [Fact]
    public void Fuente_cuatro_objetos_y_Space()
    {
        // Any held item brings the DEJAR prompt. Each of the first three offerings empties the
        // hand and plays one sound, three plays in all. They show donramon and keep guitarheroHUD
        // off.
        var c = Casa.Construir(); var f = Fuente(c);
        c.agarre.itemSlot = "x"; Frame();
        Assert.Contains("DEJAR el objeto", Aviso(c));
        foreach (string o in new[] { "guitarra", "sombrero", "telefono" })
        {
            Ofrecer(c, o);
            Assert.Equal("", c.agarre.itemSlot);
        }
        Assert.Equal((3, true, false, true), (f.audioSource.disparos.Count, f.donramon.activeSelf, f.guitarheroHUD.activeSelf, c.jugador.activeSelf));
        // The fourth item, botella, starts the cutscene: all controls go off, the timeline plays,
        // donramon is destroyed and the ambience switches to ambienteRamon.
        Ofrecer(c, "botella");
        Assert.Equal(new[] { false }, Control(c, f));
        Assert.Equal(PlayState.Playing, f.playableDirector.state);
        Assert.Equal((true, f.ambienteRamon, true), (f.donramon == null, f.ambiente.clip, f.ambiente.isPlaying));
        Correr(3);
        Assert.Equal(1, c.chat.parentObject.transform.childCount);
        // Space ends the scene. Controls return, the red light turns on, the door closes, the note
        // is destroyed, one arrow is spawned and the director is paused.
        Pulsar(KeyCode.Space);
        Assert.Equal(new[] { true }, Control(c, f));
        Assert.Equal((true, false), (f.luzRoja.activeSelf, f.puerta.puertaAbierta));
        Assert.Equal((true, 1, PlayState.Paused), (f.notaPuerta == null, f.flechitaParent.transform.childCount, f.playableDirector.state));
    }

    [Fact]
    public void Fuente_mano_vacia_y_repetido()
    {
        var c = Casa.Construir(); var f = Fuente(c);
        // An empty hand shows no prompt and plays nothing. A repeated guitarra stays in the hand,
        // while the guitarra flag is set and the timeline does not start.
        Frame(); Clic();
        Assert.Equal(("", 0, false), (Aviso(c), f.audioSource.disparos.Count, f.donramon.activeSelf));
        Ofrecer(c, "guitarra"); Ofrecer(c, "guitarra");
        Assert.Equal(("guitarra", true, PlayState.Paused), (c.agarre.itemSlot, f.guitarra, f.playableDirector.state));
    }

    static CinematicaDelivery Entrega(Casa c, bool ring, out TextMeshProUGUI t)
    {
        // Builds the delivery cutscene behind a camera trigger whose ringRing comes from the
        // caller. It has a 2 s timeline and a 2.5 s fade. textoData is preset to "1" so its
        // clearing is visible, and both sound volumes start at 0 so Devuelta can see them
        // restored.
        var d = Nuevo<CinematicaDelivery>(); var r = c.camara.gameObject.AddComponent<CollisionTrigger2>();
        r.textMeshPro = t = Texto(); r.deli = d; r.ringRing = ring;
        d.director = Nuevo<PlayableDirector>(); d.director.duration = 2;
        d.textoData = Texto(); d.textoData.text = "1";
        d.fade = Fundido(); d.fade.fadeDuration = 2.5f;
        d.fps = c.fps; d.bananirouModelo = Objeto(); d.bananirouCamara = Objeto(); d.deliveryCamara = Objeto("camara", false);
        d.puerta = c.Delante("puertaMomo");
        var s = d.cinematica = Nuevo<saltearCinematicas>(); s.director = d.director;
        s.gameObject.AddComponent<DeliverySalteoBugFixer>().saltearCinematicas = s;
        var e = s.eliminarObjeto = Nuevo<EliminarObjetoAlFinalizarTimeline>();
        e.playableDirector = d.director; e.objetoAEliminar = Objeto(); e.fps = c.fps; e.bananirouModelo = d.bananirouModelo; e.saltearCinematica = s;
        e.grillos = Nuevo<AudioSource>(); e.ambiente = Nuevo<AudioSource>(); e.grillos.volume = e.ambiente.volume = 0;
        return d;
    }

    static void Congelada(Casa c, CinematicaDelivery d)
    {
        // State while the cutscene runs: Level 1 is saved, the player is locked and the text is
        // cleared. The delivery component and the door are destroyed, and only the delivery camera
        // is on.
        Assert.Equal((1, PlayState.Playing, false, true, ""), (PlayerPrefs.GetInt("Level"), d.director.state, c.fps.canMove, c.fps.quieto, d.textoData.text));
        Assert.Equal((true, true, true, false, false), (d == null, d.puerta == null, d.deliveryCamara.activeSelf, d.bananirouCamara.activeSelf, d.bananirouModelo.activeSelf));
    }

    static void Devuelta(Casa c, EliminarObjetoAlFinalizarTimeline e)
    {
        // One frame after the end, the sounds are back at 0.5 and 1, the model shows, the player
        // moves, the marked object is destroyed and the timeline is paused.
        Frame();
        Assert.Equal((.5f, 1f, true, true, false), (e.grillos.volume, e.ambiente.volume, e.bananirouModelo.activeSelf, c.fps.canMove, c.fps.quieto));
        Assert.Equal((true, PlayState.Paused), (e.objetoAEliminar == null, e.playableDirector.state));
    }

    [Fact]
    public void Delivery_y_Space_tras_2s()
    {
        var c = Casa.Construir(); var d = Entrega(c, true, out var t); var e = d.cinematica.eliminarObjeto;
        Frame();
        Assert.Contains("para abrir la puerta", t.text);
        // A box between the camera and the door blocks the ray: the prompt empties and delivery
        // stays false. Disabling the box's collider lets the prompt return.
        var pared = Caja(c.camara.transform.position + c.camara.transform.forward, Vector3.one * .5f); Frame();
        Assert.Equal(("", false), (t.text, d.delivery));
        pared.enabled = false; Frame();
        // Space at 1.4 s after the click is ignored, since volumes stay 0 and the object survives.
        // At 2.5 s the scene is frozen, and the next Space hands control back.
        Clic(); Correr(1.4f); Pulsar(KeyCode.Space);
        Assert.Equal((0f, false), (e.grillos.volume, e.objetoAEliminar == null));
        Correr(1.1f);
        Congelada(c, d);
        Pulsar(KeyCode.Space);
        Devuelta(c, e);
    }

    [Fact]
    public void Delivery_sin_timbre_final_natural_y_avisos()
    {
        // Without the ring the click does nothing. pedidosYaStart on h shows its dialogue, one
        // sound and a "tocaron" text by 1.95 s.
        var c = Casa.Construir(); var d = Entrega(c, false, out var t);
        var caja = Nuevo<destruirBoxPersecucion>(); var h = Nuevo<destruirBoxPersecucion>();
        h.TextoBoxPersecucion = false; h.audioSource = Nuevo<AudioSource>(); h.textMeshProUGUI = Texto(); h.dialogoObj = Objeto("dialogo", false);
        Frame(); h.pedidosYaStart(); Clic();
        Assert.Equal(("", false, false), (t.text, d.delivery, d.unaVez));
        Correr(1.95f);
        Assert.Equal((true, 1, true), (h.dialogoObj.activeSelf, h.audioSource.disparos.Count, h.textMeshProUGUI.text.Contains("tocaron")));
        // The other box is still present at 4.85 s and destroyed by 4.95 s. The dialogue is hidden
        // by 6.95 s.
        Correr(2.9f);
        Assert.False(caja == null);
        Correr(.1f);
        Assert.True(caja == null);
        Correr(2);
        Assert.False(h.dialogoObj.activeSelf);
        c.camara.GetComponent<CollisionTrigger2>().ringRing = true;
        // With the ring on, the scene freezes by 2.5 s and, with no Space, ends by itself 2 s
        // later.
        Frame(); Clic(); Correr(2.5f);
        Congelada(c, d);
        Correr(2);
        Devuelta(c, d.cinematica.eliminarObjeto);
    }

    static Casa Nivel(int n, int tele = 0)
    {
        // Reopens with the given Level and teletransporte. It tags redballPantalla "redball" so
        // the level start can be seen resetting it to Untagged.
        Reabrir(); PlayerPrefs.SetInt("Level", n); PlayerPrefs.SetInt("teletransporte", tele);
        var c = Casa.Construir(); c.agarre.redballPantalla.tag = "redball"; Frame();
        return c;
    }

    [Fact]
    public void Niveles_teletransporte_y_DataCinematicas()
    {
        // On level 1 the chat plays one clip within 5 s unless loloUnaVez is stored.
        var c = Nivel(1); Correr(5);
        Assert.Single(c.chat.audioSource.disparos);
        PlayerPrefs.SetInt("loloUnaVez", 1);
        c = Nivel(1); Correr(5);
        Assert.Empty(c.chat.audioSource.disparos);
        for (int n = 2; n < 5; n++)
        {
            c = Nivel(n, 1);
            // Levels 2 to 4 with teleport hand over the flashlight, remove the table one and show
            // granny. They place the player at x = n*10 - 10, which gives 10, 20 and 30. Only from
            // level 3 are the planks and nails gone and the neighbour's door open.
            Assert.True(c.agarre.linterna.activeSelf && c.datos.linternaModelo3d.activeSelf && c.datos.linternaMesa == null && c.fernan.granny.activeSelf);
            Assert.Equal(("Untagged", "puerta_abierta", n * 10f - 10, n > 2, n > 2), (c.agarre.redballPantalla.tag, c.pin.puerta.estado,
                c.jugador.transform.position.x, c.tablon == null && c.clavos.All(k => k == null), c.puertaVecindad.puertaAbierta));
        }
        // From the level 4 build, Alpha3 moves the player to (9,0,30). Alpha1 is ignored while
        // quieto is set and again once teletransporte is 0, so x stays 9.
        Pulsar(KeyCode.Alpha3);
        Assert.Equal(new Vector3(9, 0, 30), c.jugador.transform.position);
        c.fps.quieto = true; Pulsar(KeyCode.Alpha1);
        c.fps.quieto = false; PlayerPrefs.SetInt("teletransporte", 0); Pulsar(KeyCode.Alpha1);
        Assert.Equal(9f, c.jugador.transform.position.x);
        // With empiezaGuardando, "persecucion" saves Level 4 after one frame; Guardar with
        // "persecucion2" saves 5.
        var k = Nuevo<DataCinematicas>(); k.cinematica = "persecucion"; k.empiezaGuardando = true; Frame();
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        k.cinematica = "persecucion2"; k.Guardar();
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
    }

    static GrannyTeEscucha Sala(Vector3 lugar)
    {
        // Trigger room of 4 by 1 by 30 holding GrannyTeEscucha, with a footsteps source whose
        // volume tracks whether the player is inside.
        var s = Caja(lugar, new Vector3(4, 1, 30), "Untagged", true).gameObject.AddComponent<GrannyTeEscucha>();
        s.pasosSonido = Nuevo<AudioSource>(); return s;
    }

    static GrannyDetector Abuela(Casa c, GrannyTeEscucha sala, params Vector3[] puntos)
    {
        // Granny starts at z = -60 and patrols the given points. A chase range of 100 and a
        // detection delay of exactly 1 s keep the timing fixed.
        var ai = Nuevo<GrannyAI>(); ai.transform.position = new Vector3(0, 0, -60);
        ai.animator = ai.gameObject.AddComponent<Animator>(); ai.player = c.jugador.transform;
        ai.destinations = puntos.Select(p => { var x = Objeto().transform; x.position = p; return x; }).ToArray();
        var d = ai.gameObject.AddComponent<GrannyDetector>(); d.navmesh = ai.gameObject.AddComponent<NavMeshAgent>();
        d.fps = c.fps; d.jugador = ai.player; d.granny = ai.transform; d.grannyCode = ai; d.sala = sala;
        d.rangoDePersecucion = 100; d.delayDeteccionMin = d.delayDeteccionMax = 1;
        return d;
    }

    static AudioSource Sonidos(GrannyTeEscucha sala)
    {
        // Plays from three clips tied to the room; its source's disparos records which clip each
        // play used.
        var s = Nuevo<AudioSource>(); var r = s.gameObject.AddComponent<RandomSoundPlayer>();
        r.sala = sala; r.soundClips = new List<AudioClip> { new AudioClip(), new AudioClip(), new AudioClip() };
        return s;
    }

    [Fact]
    public void Granny_patrulla_y_persigue()
    {
        var c = Casa.Construir(); var p = new[] { new Vector3(0, 0, -60), new Vector3(4, 0, -60), new Vector3(0, 0, -64) };
        var sala = Sala(new Vector3(0, .5f, 10));
        Caja(new Vector3(0, 0, 10), new Vector3(4, .2f, 30)); // the room's floor, inside its trigger
        var d = Abuela(c, sala, p);
        var ai = d.grannyCode; ai.tiempoMaximo = 1;
        Frame();
        // Each patrol pick restarts tiempoDestino, a pick of the point she stands on too.
        var vistos = new List<(float t, Vector3 v)> { (Time.time, d.navmesh.destination) };
        for (float espera = 0; Time.time < 20; espera = ai.tiempoDestino)
        {
            Frame();
            if (ai.tiempoDestino < espera) vistos.Add((Time.time, d.navmesh.destination));
        }
        // More than six picks in 20 s, all on the three points, and each of the first two groups
        // of three visits all three points.
        Assert.True(vistos.Count > 6 && vistos.All(x => p.Contains(x.v)));
        for (int ronda = 0; ronda < 6; ronda += 3) Assert.Equal(3, vistos.Skip(ronda).Take(3).Select(x => x.v).Distinct().Count());
        // Each gap lasts at least the previous leg divided by 3.5, plus tiempoMaximo of 1; a 4 m
        // leg, for example, gives about 2.14 s.
        for (int i = 2; i < vistos.Count; i++)
            Assert.True(vistos[i].t - vistos[i - 1].t >= Vector3.Distance(vistos[i - 1].v, vistos[i - 2].v) / 3.5f + 1);
        // Walking forward puts the player in the room within 0.5 s with steps at full volume. The
        // chase starts only after the 1 s delay, aimed at the player's position.
        Ejes["Vertical"] = 1; Correr(.5f);
        Assert.Equal((false, true, 1f), (ai.persecucion, d.sala.EnSala, d.sala.pasosSonido.volume));
        Correr(.6f);
        Assert.True(ai.persecucion && d.navmesh.destination == c.jugador.transform.position);
        c.jugador.transform.position = lejos; Correr(.1f);
        Assert.Equal((false, 0f), (d.sala.EnSala, d.sala.pasosSonido.volume));
    }

    [Fact]
    public void Granny_hardcore_y_fuera_de_la_sala()
    {
        // In hardcore the agent runs at velocidadHardcore 9, and the hardcore range of 100
        // replaces the normal range of 1. Up to 1.8 s there is no chase and the room sounds are
        // silent.
        PlayerPrefs.SetInt("hardcore", 1);
        var c = Casa.Construir(); var d = Abuela(c, Sala(new Vector3(0, .5f, 30)));
        d.grannyCode.velocidadHardcore = 9; d.rangoDePersecucion = 1; d.rangoDePersecucionHardcore = 100;
        d.delayDeteccionMinHardcore = d.delayDeteccionMaxHardcore = .5f; d.velocidadCambianteHardcore = 2;
        var s = Sonidos(d.sala);
        Ejes["Vertical"] = 1; Correr(1.8f);
        Assert.Equal((9f, false, 0f), (d.navmesh.speed, d.grannyCode.persecucion, s.volume));
        Correr(.4f);
        // By 2.2 s she chases at 18, which is 9 times velocidadCambianteHardcore 2, with the 0.5 s
        // hardcore delay, and the room sounds are at full volume.
        Assert.Equal((true, 18f, .5f, 1f), (d.grannyCode.persecucion, d.navmesh.speed, d.delayDeteccion, s.volume));
        // In the danger range the chase fires every frame: the speed is raised once, the flag drops when she stops.
        d.rangoPeligroso = 100; Correr(.1f); Ejes["Vertical"] = 0; Correr(.1f);
        Assert.Equal((false, 18f), (d.persecucion, d.navmesh.speed));
        Ejes["Vertical"] = 1;
        // Walking on for 4.5 s takes the player out of the room, silencing steps and sounds.
        Correr(4.5f);
        Assert.Equal((false, 0f, 0f), (d.sala.EnSala, d.sala.pasosSonido.volume, s.volume));
    }

    [Fact]
    public void Sala_sonidos_sin_repetir_y_Don_Ramon()
    {
        Casa.Construir(); var sala = Sala(Vector3.zero);
        sala.donRamon = true; sala.donRamonObj = Objeto("ramon", false);
        var s = Sonidos(sala); var d = s.disparos;
        // Don Ramon appears between 239.9 and 240.1 s. By then 48 clips have played, with all
        // three clips in every group of three.
        Correr(239.9f);
        Assert.False(sala.donRamonObj.activeSelf);
        Correr(.2f);
        Assert.True(sala.donRamonObj.activeSelf);
        Assert.Equal(48, d.Count);
        for (int i = 0; i < 48; i += 3) Assert.Equal(3, d.Skip(i).Take(3).Distinct().Count());
        // A switch to a shorter list whose indexes were all played starts it again.
        var r = s.GetComponent<RandomSoundPlayer>(); var otro = new AudioClip(); r.alternateSoundClips = new List<AudioClip> { otro };
        // Four switches to the one-clip list each play the new clip once.
        for (int i = 0; i < 4; i++) { Correr(5); r.useAlternateClips = true; Correr(5); r.useAlternateClips = false; }
        Assert.Equal(4, d.Count(x => x == otro));
    }

    [Fact]
    public void Bola_roja_y_modo_freddy()
    {
        // A ball at the player's spot kills at once, sets the animator state, lights the lamp and
        // plays one sound; GameOver is active after 1.1 s.
        var c = Casa.Construir(); var j = Bola(c, new Vector3(0, .5f, 0), Vector3.one);
        Frame();
        Assert.Equal((true, "redballjumpscare", true, 1), (c.fps.death, j.bola.estado, j.luz.activeSelf, j.audioSource.disparos.Count));
        Correr(1.1f);
        Assert.Equal("GameOver", EscenaActiva);
        // With freddy set, death is held off until between 19.9 and 20.1 s.
        Reabrir(); c = Casa.Construir(); j = Bola(c, new Vector3(0, .5f, 0), Vector3.one); j.freddy = true;
        Correr(19.9f);
        Assert.False(c.fps.death);
        Correr(.2f);
        Assert.True(c.fps.death);
    }
}
