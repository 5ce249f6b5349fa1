/*
 * Assembles one playable house for the tests in a single Construir call: a floor, a player whose
 * camera is a child object, and the gameplay scripts with their fields pointed at the same shared
 * instances, so a change made through one reference is seen through the others. Every object made
 * by Objeto starts at z = -50, behind the unrotated camera, so the forward ray hits nothing until
 * Delante moves a tagged object two units ahead of it. Objects that a script is expected to reveal
 * start inactive, so tests can watch them turn on. Construir only creates and wires objects; the
 * scripts run once a test advances frames through Motor.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// The house's shared objects as the scene joins them: the player (body, camera with its ray, HUD,
/// pause, bed), the mole game, the chat, the keypad with Fernan, the neighbour's door with its board
/// and nails, and DataEscena. What a test aims at goes in front of the camera with Delante.
/// </summary>
public class Casa
{
    public GameObject jugador;
    public SC_FPSController fps;
    public CharacterController cc;
    public Camera camara;
    public CollisionTrigger agarre;
    public Pausa pausa;
    public CamaObject cama;
    public HudPuzzleTOPO topo;
    public HammerCursor martillo;
    public GrannyAI zombie;
    public lolo chat;
    public PinObject pin;
    public FernanObject fernan;
    public PuertaObject puertaVecindad;
    public Tablon tablon;
    public ClavoObject[] clavos;
    public DataEscena datos;

    /// <summary>
    /// Every helper object starts at (0, 0, -50), behind a camera near the origin that looks along
    /// +z, so it stays off the grab ray; activo false makes it start hidden.
    /// </summary>
    static GameObject Objeto(string nombre, bool activo = true, string tag = "Untagged")
    {
        var g = new GameObject(nombre) { tag = tag };
        g.SetActive(activo);
        g.transform.position = new Vector3(0, 0, -50);
        return g;
    }

    static TextMeshProUGUI Texto() => Objeto("texto").AddComponent<TextMeshProUGUI>();

    /// <summary>Puts a box with the tag two units in front of the camera, where the ray looks.</summary>
    public GameObject Delante(string tag, GameObject objeto = null)
    {
        // A missing object is created with the tag as its name; a given one is retagged, so any
        // object can pass as any item to the ray.
        objeto = objeto ?? Objeto(tag);
        objeto.tag = tag;
        // The ray can only hit colliders, so a box is added when there is none; an existing
        // collider is reused.
        if (objeto.GetComponent<Collider>() == null) objeto.AddComponent<BoxCollider>();
        // With the camera unrotated at (0, 0.8, 0) this is (0, 0.8, 2); after the player turns,
        // the point follows the camera's forward.
        objeto.transform.position = camara.transform.position + camara.transform.forward * 2;
        return objeto;
    }

    public static Casa Construir()
    {
        var c = new Casa();
        // The floor's top face is at y = -1 (centre -1.5, height 1), and its 200 by 200 extent
        // keeps the walking tests on solid ground.
        GameObject suelo = Objeto("suelo");
        suelo.transform.position = new Vector3(0, -1.5f, 0);
        suelo.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);

        c.jugador = Objeto("Player", true, "Player");
        c.jugador.transform.position = Vector3.zero;
        c.fps = c.jugador.AddComponent<SC_FPSController>();
        // Fetched, not added: the CharacterController has to come with SC_FPSController, because
        // GetComponent gives null when there is none.
        c.cc = c.jugador.GetComponent<CharacterController>();
        GameObject cabeza = Objeto("Camara");
        // Parented without keeping the world position, so the local offset of 0.8 puts the camera
        // at eye height and it moves with the body.
        cabeza.transform.SetParent(c.jugador.transform, false);
        cabeza.transform.localPosition = new Vector3(0, 0.8f, 0);
        c.camara = cabeza.AddComponent<Camera>();
        c.fps.playerCamera = c.camara;
        c.fps.camAnim = cabeza.AddComponent<Animator>();
        c.fps.hud = Objeto("hud");
        c.fps.sliderCorrer = Objeto("estamina").AddComponent<Slider>();
        c.fps.postProcessVolume = Objeto("volumen").AddComponent<PostProcessVolume>();
        c.fps.postProcessVolume.profile = new PostProcessProfile();
        c.fps.postProcessVolume.profile.settings.Add(new Vignette());
        // One Pausa instance is held by both Casa and the controller, so tests read the same panel
        // that Escape toggles.
        c.pausa = c.fps.pausa = Objeto("pausa").AddComponent<Pausa>();
        c.pausa.panelPausa = Objeto("panelPausa", false);

        // The grab script sits on the camera object, the one Delante measures from; many of the
        // fields below are objects that it shows, hides or destroys.
        CollisionTrigger a = c.agarre = cabeza.AddComponent<CollisionTrigger>();
        a.audioSource = c.jugador.AddComponent<AudioSource>();
        a.textMeshPro = Texto();
        a.textoNota = Texto();
        a.pacmanHud = Objeto("cursor").AddComponent<Image>();
        // Plain named sprites; tests compare the cursor image against these two instances.
        a.pacman1 = new Sprite { name = "pacman1" };
        a.pacman2 = new Sprite { name = "pacman2" };
        a.notaHUD = Objeto("notaHUD", false);
        a.notaHudCode = Objeto("notaAnim").AddComponent<notaHUDCode>();
        a.notaHudCode.gameObject.AddComponent<Animator>();
        a.notaHudCode.notaHUD = a.notaHUD;
        a.fpsController = c.fps;
        a.characterController = c.cc;
        a.CamaraPrinci = c.camara;
        a.Player = c.jugador;
        // The held flashlight and the HUD icons start hidden and picking up turns them on; the
        // table flashlight starts visible because picking it up destroys it.
        a.linterna = Objeto("linterna", false);
        a.linternaMesa = Objeto("linternaMesa");
        a.linternaHud = Objeto("linternaHud", false);
        a.llaveHud = Objeto("llaveHud", false);
        a.key3d = Objeto("llave3d", false);
        a.laSube = Objeto("laSube", false);
        a.guitarraObj = Objeto("guitarraHud", false);
        a.sombreroObj = Objeto("sombreroHud", false);
        a.telefonoObj = Objeto("telefonoHud", false);
        a.botellaObj = Objeto("botellaHud", false);
        a.palancaHud = Objeto("palancaHud", false);
        a.redballHUD = Objeto("redballHUD", false);
        a.redball = Objeto("asientoRedball");
        a.redballPantalla = Objeto("redballPantalla");
        a.audioRedBall = Objeto("musicaRedball").AddComponent<AudioRedBall>();
        a.audioRedBall.musica = a.audioRedBall.gameObject.AddComponent<AudioSource>();
        a.luzRedBall = Objeto("luzRedBall");
        a.luzRedBall2 = Objeto("luzRedBall2");
        a.pin = Objeto("asientoPin");
        a.PuzzleT = Objeto("asientoTopo").transform;
        a.walkanim = Objeto("brazos").AddComponent<Animator>();
        a.DonRamonIA = Objeto("DonRamonIA", false);
        c.cama = a.camaBug = Objeto("cama").AddComponent<CamaObject>();
        c.cama.jugador = c.jugador;
        c.cama.characterController = c.cc;
        c.cama.fps = c.fps;
        c.cama.escondite = Objeto("escondite").transform;

        // The mole screen starts hidden and is shared by the grab script and the mole HUD; the
        // hammer and all twelve spawners become its children.
        a.pantallaTopo = Objeto("pantallaTopo", false);
        c.topo = a.hudPuzzleTOPO = Objeto("hudTopo").AddComponent<HudPuzzleTOPO>();
        c.topo.pantallaTopo = a.pantallaTopo;
        c.topo.timerSlider = Objeto("tiempoTopo").AddComponent<Slider>();
        // The mole timer is measured against this 30-second maximum; a run is expected to start
        // near it.
        c.topo.timerSlider.maxValue = 30;
        c.topo.plataText = Texto();
        c.topo.characterController = c.cc;
        c.topo.fpsController = c.fps;
        c.topo.camaraPuzzle = Objeto("camaraPuzzle");
        // One inactive zombie object is shared by topo.zombieAI, topo.zombieObj and the grab
        // script; its NavMeshAgent is added but not stored.
        c.zombie = c.topo.zombieAI = Objeto("zombie", false).AddComponent<GrannyAI>();
        c.zombie.gameObject.AddComponent<NavMeshAgent>();
        c.zombie.animator = c.zombie.gameObject.AddComponent<Animator>();
        c.zombie.player = c.jugador.transform;
        c.zombie.destinations = new Transform[0];
        a.zombie = c.topo.zombieObj = c.zombie.gameObject;
        c.martillo = c.topo.hammer = Objeto("martillo").AddComponent<HammerCursor>();
        // As a child of the hidden screen, the hammer stays inactive in the hierarchy until the
        // screen is shown.
        c.martillo.transform.SetParent(a.pantallaTopo.transform);
        // A trigger box with a kinematic Rigidbody lets its overlaps with the moles' trigger boxes
        // be reported without physics moving the hammer.
        c.martillo.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        c.martillo.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        c.martillo.camara = c.camara;
        c.martillo.hammer = c.martillo.gameObject.AddComponent<Animator>();
        c.martillo.hudPuzzleTOPO = c.topo;
        c.martillo.audioSource = c.martillo.gameObject.AddComponent<AudioSource>();
        // One prefab serves all spawners: it is tagged Topo so tests can find live moles by tag,
        // and it has a trigger box for the hammer to overlap.
        GameObject topo = Motor.Prefab("Topo");
        topo.tag = "Topo";
        topo.AddComponent<TopoEnemy>();
        topo.AddComponent<BoxCollider>().isTrigger = true;
        // Range(0, 12) makes twelve spawners, indices 0 to 11, and the same array goes to the grab
        // script and to the mole HUD.
        a.spawnTopo = c.topo.topoSpawn = Enumerable.Range(0, 12).Select(i =>
        {
            var s = Objeto("spawnTopo" + i).AddComponent<InstanciadorConRetrasoAleatorio>();
            s.transform.SetParent(a.pantallaTopo.transform);
            s.topoPrefab = topo;
            return s;
        }).ToArray();

        c.chat = Objeto("chat").AddComponent<lolo>();
        c.chat.audioSource = c.chat.gameObject.AddComponent<AudioSource>();
        c.chat.parentObject = Objeto("notificaciones");
        // The notification template gets loloCode, an Animator event named sale at 0.5 that calls
        // Destruir, and a text child, which CasaPruebas.Chat reads in each shown notification.
        c.chat.notificacionPrefab = Motor.Prefab("notificacion");
        c.chat.notificacionPrefab.AddComponent<loloCode>();
        c.chat.notificacionPrefab.AddComponent<Animator>().AgregarEvento("sale", 0.5f, "Destruir");
        new GameObject("texto").AddComponent<TextMeshProUGUI>().transform.SetParent(c.chat.notificacionPrefab.transform);

        c.datos = Objeto("DataEscena").AddComponent<DataEscena>();
        c.fernan = Objeto("fernan").AddComponent<FernanObject>();
        // Five zeroed slots for the code Fernan dictates; the tests expect them filled with digits
        // from 0 to 8 before the keypad is used.
        c.fernan.Numeros = new int[5];
        c.fernan.fernanAudioDentroBana = c.fernan.fernanVoz = c.fernan.gameObject.AddComponent<AudioSource>();
        c.fernan.sprite = c.fernan.gameObject.AddComponent<SpriteRenderer>();
        c.fernan.textoNumero = Objeto("numero").AddComponent<TextMeshPro>();
        // Granny starts hidden; starting Fernan's program is expected to show her, and DataEscena
        // points at the same object.
        c.fernan.granny = Objeto("granny", false);
        c.pin = Objeto("pin").AddComponent<PinObject>();
        c.pin.realtextField = Objeto("pantallaPin").AddComponent<TextMeshPro>();
        c.pin.fernan = c.fernan;
        c.pin.dataEscena = c.datos;
        c.pin.puerta = Objeto("puertaPin").AddComponent<Animator>();
        c.puertaVecindad = Objeto("puertaVecindad").AddComponent<PuertaObject>();
        c.puertaVecindad.animator = c.puertaVecindad.gameObject.AddComponent<Animator>();
        // The neighbour's door starts held by the board, so it gives no prompt and does not open
        // until both nails are out.
        c.puertaVecindad.lockTablon = true;
        c.tablon = Objeto("tablon").AddComponent<Tablon>();
        // Kinematic, so the board hangs in place; tests expect it to stop being kinematic once
        // both nails are pulled.
        c.tablon.rigidbody3d = c.tablon.gameObject.AddComponent<Rigidbody>();
        c.tablon.rigidbody3d.isKinematic = true;
        c.tablon.puerta = c.puertaVecindad;
        c.tablon.dataEscena = c.datos;
        // Range(1, 2) yields 1 and 2, so the nails are numbered 1 and 2 while they sit at indices
        // 0 and 1.
        c.clavos = Enumerable.Range(1, 2).Select(i =>
        {
            var clavo = Objeto("clavo" + i).AddComponent<ClavoObject>();
            clavo.numeroClavo = i;
            clavo.tablon = c.tablon;
            clavo.rigidbody3d = clavo.gameObject.AddComponent<Rigidbody>();
            clavo.rigidbody3d.isKinematic = true;
            clavo.audioSource = clavo.gameObject.AddComponent<AudioSource>();
            return clavo;
        }).ToArray();

        DataEscena d = c.datos;
        d.personaje = c.jugador;
        d.characterController = c.cc;
        d.fps = c.fps;
        // The checkpoints sit at x = 10, 20 and 30, one point per level.
        d.transformLvl2 = Objeto("checkpoint2");
        d.transformLvl3 = Objeto("checkpoint3");
        d.transformLvl4 = Objeto("checkpoint4");
        d.transformLvl2.transform.position = new Vector3(10, 0, 0);
        d.transformLvl3.transform.position = new Vector3(20, 0, 0);
        d.transformLvl4.transform.position = new Vector3(30, 0, 0);
        d.redballPantalla = a.redballPantalla;
        d.granny = c.fernan.granny;
        d.pin = c.pin;
        d.loloo = c.chat;
        d.tablon = c.tablon.gameObject;
        d.clavo1 = c.clavos[0].gameObject;
        d.clavo2 = c.clavos[1].gameObject;
        d.puertaVecindad = c.puertaVecindad;
        d.linterna = a.linterna;
        d.linternaModelo3d = Objeto("linternaModelo", false);
        d.linternaMesa = a.linternaMesa;
        d.slot = c.topo;
        // Ten teleport points along z = 30, three units apart: index 0 at x = 0, index 9 at x =
        // 27.
        d.transformTeletransport = Enumerable.Range(0, 10).Select(i => Objeto("teleport" + i).transform).ToArray();
        for (int i = 0; i < 10; i++) d.transformTeletransport[i].position = new Vector3(i * 3, 0, 30);
        return c;
    }
}
