/*
 * Drives the house's gameplay scripts end to end on a fresh Casa, acting only through Motor: keys,
 * mouse buttons and axes are set there, time moves by Frame or Correr, and results are read back
 * from component fields, PlayerPrefs, the prompt text and the chat. A test aims at something with
 * Mirar, which places the object on the camera ray and runs one frame so the prompt updates, and
 * it takes the object away with Lejos. Several tests check both sides of a rule, one where the
 * action works and one where it is refused.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>House jobs, on the shared objects of Casa.</summary>
public class CasaPruebas : Prueba
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test builds its own house.
    /// </summary>
    Casa casa;
    CollisionTrigger a => casa.agarre;
    /// <summary>
    /// The grab script's prompt; an empty string means the ray rests on nothing it can use.
    /// </summary>
    string Aviso => a.textMeshPro.text;
    SC_FPSController fps => casa.fps;
    /// <summary>
    /// Gives 0 when Level was never saved, which is what the refused cases assert.
    /// </summary>
    static int Nivel => PlayerPrefs.GetInt("Level");

    /// <summary>
    /// The 0.1 s run lets the scripts start and settle before the test acts.
    /// </summary>
    Casa Armar()
    {
        casa = Casa.Construir();
        Motor.Correr(0.1f);
        return casa;
    }

    /// <summary>
    /// The frame after placing lets the ray script see the object and update its prompt; the same
    /// object is returned for later checks.
    /// </summary>
    GameObject Mirar(string tag, GameObject g = null) { g = casa.Delante(tag, g); Motor.Frame(); return g; }
    /// <summary>
    /// Ten units up takes the object off the forward ray, so the next frame treats it as no longer
    /// aimed at.
    /// </summary>
    static void Lejos(Component c) => c.transform.position += Vector3.up * 10;
    static void Cerca(Vector3 esperado, Vector3 real) => Assert.True(Vector3.Distance(esperado, real) < 0.01f, $"{esperado} != {real}");
    float Yaw => casa.jugador.transform.eulerAngles.y;
    /// <summary>
    /// Joins the text of every notification under the chat's parent with |, so Contains matches any
    /// single message.
    /// </summary>
    string Chat => string.Join("|", casa.chat.parentObject.transform.Cast<Transform>().Select(t => t.GetComponentInChildren<TextMeshProUGUI>().text));
    /// <summary>
    /// This relies on Alpha0 to Alpha9 being consecutive in KeyCode: digit 3 gives Alpha0 + 3 =
    /// Alpha3. Each digit is a full press through Motor.Pulsar.
    /// </summary>
    static void Teclear(IEnumerable<int> cifras) { foreach (int n in cifras) Motor.Pulsar(KeyCode.Alpha0 + n); }
    /// <summary>
    /// From the origin this puts the player at z = 20, the centre of the 4-unit trigger box that
    /// Tragamonedas places there.
    /// </summary>
    void Entrar() => casa.jugador.transform.position += Vector3.forward * 20;
    /// <summary>
    /// The key is held for exactly one frame, so GetKeyDown reports it on that frame only.
    /// </summary>
    static void Mantener(KeyCode k) { Motor.Teclas.Add(k); Motor.Frame(); Motor.Teclas.Remove(k); }

    PuertaObject Puerta()
    {
        var p = Nuevo<PuertaObject>("puerta");
        p.animator = p.gameObject.AddComponent<Animator>();
        Mirar("puerta", p.gameObject);
        return p;
    }

    /// <summary>
    /// Moving the mole onto the hammer and running one frame lets the trigger overlap register
    /// before the click lands the hit.
    /// </summary>
    void Golpe(GameObject topo)
    {
        topo.transform.position = casa.martillo.transform.position;
        Motor.Frame();
        Motor.Clic();
    }

    [Fact]
    public void Camina_corre_con_estamina_salta_se_agacha_y_mira()
    {
        Armar();
        (fps.velocidadAdicionalCORRER, fps.tiempodeAgotamientoAdicional) = (0.2f, 1);
        Motor.Correr(0.2f);
        Transform j = casa.jugador.transform;
        float z = j.position.z;
        Motor.Ejes["Vertical"] = 1;
        Motor.Correr(1);
        // Walking covers 7.5 units in one second.
        Assert.Equal(7.5f, j.position.z - z, 1);
        Motor.Teclas.Add(KeyCode.LeftShift);
        Motor.Correr(1);
        // The running second reaches 23.5 in total, so it covered 23.5 - 7.5 = 16 units while
        // stamina fell to about 0.7.
        Assert.Equal(23.5f, j.position.z - z, 1);
        Assert.Equal(0.7f, fps.sliderCorrer.value, 1);
        Motor.Teclas.Clear();
        Motor.Ejes["Vertical"] = 0;
        Motor.Correr(1);
        // A second of rest brings valorCorrer back up to 0.91.
        Assert.Equal(0.91f, fps.valorCorrer, 2);
        float y = j.position.y;
        Motor.Pulsar(KeyCode.Space);
        Motor.Correr(0.2f);
        Assert.True(j.position.y > y + 0.8f);
        Motor.Correr(1);
        // Sending cambiarBool as a message is expected to crouch, dropping the controller's height
        // to 0.5.
        fps.SendMessage("cambiarBool");
        Motor.Frame();
        Assert.Equal(0.5f, casa.cc.height);
        (Motor.Ejes["Mouse Y"], Motor.Ejes["Mouse X"]) = (-100, 10);
        // In one frame a Mouse X of 10 turns the body 20 degrees, and a Mouse Y of -100 tilts the
        // camera only as far as 75 degrees, the limit this test expects.
        Motor.Frame();
        Assert.True(Quaternion.Angle(Quaternion.Euler(75, 0, 0), casa.camara.transform.localRotation) < 0.1f);
        Assert.Equal(20, Yaw, 1);
    }

    [Fact]
    public void Pausa_y_quieto_no_miran_hardcore_rapido_y_muerte()
    {
        // Both flags are saved before Construir, so they are already set when the controller
        // starts.
        PlayerPrefs.SetInt("hardcore", 1);
        PlayerPrefs.SetInt("rapido", 1);
        casa = Casa.Construir();
        (fps.velocidadAdicionalCORRER, fps.velocidadAdicionalCORRERHardcore) = (1, 1.5f);
        Motor.Pulsar(KeyCode.Escape);
        Motor.Ejes["Mouse X"] = 10;
        Motor.Correr(0.1f);
        // While paused, timeScale is 0, the panel shows and Mouse X leaves the yaw at 0; with the
        // hardcore and fast flags set, the running bonus becomes 3.
        Assert.Equal((0f, true, 0f, 3f), (Time.timeScale, casa.pausa.panelPausa.activeSelf, Yaw, fps.velocidadAdicionalCORRER));
        Motor.Pulsar(KeyCode.Escape);
        Motor.Frame();
        // The second Escape resumes, and the same Mouse X then turns the body 20 degrees in one
        // frame.
        Assert.Equal((1f, false, 20f), (Time.timeScale, casa.pausa.panelPausa.activeSelf, Yaw));
        fps.quieto = true;
        Motor.Frame();
        // quieto stops looking: the yaw stays at 20 while Mouse X is still 10.
        Assert.Equal(20f, Yaw);

        fps.quieto = false;
        Motor.Ejes.Clear();
        Transform enemigo = Objeto("enemigo").transform, punto = Objeto("punto").transform;
        (enemigo.position, punto.position) = (new Vector3(5, 1, 3), new Vector3(0, 1, 3));
        // The enemy is at (5, 1, 3) and the look point at (0, 1, 3), so from that point the enemy
        // lies along (5, 0, 0); after the jumpscare the camera sits on the point and faces
        // Vector3.right.
        fps.declararPosicionesJumpscare(enemigo, punto);
        fps.death = true;
        Motor.Correr(0.5f);
        Cerca(punto.position, casa.camara.transform.position);
        Cerca(Vector3.right, casa.camara.transform.forward);
        // At 0.5 s the player can no longer move and the scene is still MainMenu; by 1.1 s it is
        // GameOver.
        Assert.Equal((false, "MainMenu"), (fps.canMove, Motor.EscenaActiva));
        Motor.Correr(0.6f);
        Assert.Equal("GameOver", Motor.EscenaActiva);
    }

    [Fact]
    public void La_linterna_y_un_solo_objeto_en_la_mano()
    {
        Armar();
        // Nothing is on the ray yet, because every object of Casa starts behind the camera.
        Assert.Equal("", Aviso);
        GameObject mesa = Mirar("linterna", a.linternaMesa);
        Assert.Contains("agarrar la linterna", Aviso);
        Motor.Clic();
        // Picking up destroys the table flashlight, and Unity's overloaded == reports a destroyed
        // object as null.
        Assert.True(a.linterna.activeSelf && a.linternaHud.activeSelf && mesa == null);
        GameObject guitarra = casa.Delante("guitarra");
        Motor.Clic();
        Assert.Equal("guitarra", a.itemSlot);
        Assert.True(guitarra == null && a.guitarraObj.activeSelf);
        GameObject botella = casa.Delante("botella");
        Motor.Clic();
        // With the guitar held the slot is full, so the bottle stays in the world while the cursor
        // shows pacman2 on it.
        Assert.Equal(("guitarra", true, a.pacman2), (a.itemSlot, botella != null, a.pacmanHud.sprite));
        Lejos(botella.transform);
        Motor.Correr(0.04f);
        // Once the bottle leaves the ray, the prompt clears and the cursor returns to pacman1
        // within 0.04 s.
        Assert.Equal(("", a.pacman1), (Aviso, a.pacmanHud.sprite));
    }

    [Fact]
    public void Una_puerta_cerrada_se_abre_con_un_clic_por_cada_rayo()
    {
        Armar();
        PuertaObject p = Puerta();
        Assert.Contains("abrir la puerta", Aviso);
        Motor.Clic();
        Assert.Equal(("puerta_abierta", true), (p.animator.estado, p.puertaAbierta));
        // With the first ray script disabled, a CollisionTrigger2 on the camera has to handle the
        // second door alone, with its own prompt text.
        a.enabled = false;
        var rayo2 = casa.camara.gameObject.AddComponent<CollisionTrigger2>();
        rayo2.textMeshPro = Texto();
        Lejos(p);
        p = Puerta();
        Assert.Contains("abrir la puerta", rayo2.textMeshPro.text);
        Motor.Clic();
        Assert.Equal(("puerta_abierta", true), (p.animator.estado, p.puertaAbierta));
    }

    [Fact]
    public void Cerrada_solo_con_llave_y_la_del_tablon_no_se_abre()
    {
        Armar();
        PuertaObject p = Puerta();
        p.Locked = true;
        // A locked door with no key gives no prompt and ignores the click.
        Motor.Frame();
        Assert.Equal("", Aviso);
        Motor.Clic();
        Assert.False(p.puertaAbierta);
        (a.hasKey, a.tipoLlave) = (true, "llave");
        Motor.Frame();
        Assert.Contains("abrir la puerta", Aviso);
        Assert.True(a.key3d.activeSelf);
        Motor.Clic();
        Assert.Equal((true, false, false), (p.puertaAbierta, p.Locked, a.hasKey));

        Lejos(p);
        PuertaObject v = casa.puertaVecindad;
        // The neighbour's door is still held by its board, so it gives no prompt and stays shut.
        Mirar("puerta", v.gameObject);
        Assert.Equal("", Aviso);
        Motor.Clic();
        Assert.False(v.puertaAbierta);
    }

    [Fact]
    public void La_nota_se_abre_una_vez_despierta_a_don_ramon_y_se_cierra()
    {
        Armar();
        var n = Nuevo<NotaObject>("nota");
        (n.texto, n.isDonRamon) = ("no mires atras", true);
        Mirar("nota", n.gameObject);
        Assert.Contains("leer la", Aviso);
        // Two clicks but a single sound: the note opens only once, wakes Don Ramon and clears the
        // prompt.
        Motor.Clic();
        Motor.Clic();
        var anim = a.notaHudCode.GetComponent<Animator>();
        Assert.Equal((true, "no mires atras", 1, true, true, ""), (a.notaHUD.activeSelf, a.textoNota.text, a.audioSource.disparos.Count, a.DonRamonIA.activeSelf, anim.GetBool("nota"), Aviso));
        Lejos(n);
        Motor.Frame();
        // Looking away only clears the animation flag; the note stays on screen until Return
        // closes it.
        Assert.Equal((false, true), (anim.GetBool("nota"), a.notaHUD.activeSelf));
        Motor.Pulsar(KeyCode.Return);
        Assert.False(a.notaHUD.activeSelf);
    }

    [Fact]
    public void Red_ball_sienta_juega_y_pierde_contra_la_bola_enemiga()
    {
        Armar();
        Mirar("redball", a.redballPantalla);
        Assert.Contains("RED BALL", Aviso);
        Motor.Clic();
        Assert.Equal((true, false, true, true), (fps.quieto, fps.canMove, a.redballHUD.activeSelf, a.audioRedBall.musica.isPlaying));
        // Sitting moves the player to the red ball seat and holds them still with the HUD and
        // music on.
        Cerca(a.redball.transform.position, casa.jugador.transform.position);

        // The 2D floor on layer 8 has its top at 100 (centre 99.5, height 1). The ball at 100.5
        // with a unit box rests on it, its ground check at 100.0 touches the floor, and the mask 1
        // << 8 = 256 selects that layer.
        var suelo = Nuevo<BoxCollider2D>("suelo2D");
        (suelo.gameObject.layer, suelo.size, suelo.transform.position) = (8, new Vector2(40, 1), new Vector3(0, 99.5f, 0));
        var b = Nuevo<RedBallController>("bola");
        b.tag = "redball";
        b.transform.position = new Vector3(0, 100.5f, 0);
        var rb = b.gameObject.AddComponent<Rigidbody2D>();
        b.gameObject.AddComponent<BoxCollider2D>();
        b.groundCheck = Objeto("pie").transform;
        b.groundCheck.SetParent(b.transform);
        b.groundCheck.localPosition = new Vector3(0, -0.5f, 0);
        b.groundLayer = 1 << 8;
        b.audioSound = b.gameObject.AddComponent<AudioSource>();
        b.loloo = casa.chat;
        (b.jump, b.death) = (new AudioClip(), new AudioClip());
        Motor.Ejes["Horizontal"] = 1;
        Motor.Correr(0.75f);
        // Holding Horizontal at 1 gives a horizontal speed of 5; Space then sets an upward speed
        // of 8.
        Assert.Equal(5f, rb.velocity.x, 0);
        Motor.Pulsar(KeyCode.Space);
        Assert.Equal(8f, rb.velocity.y, 3);
        Motor.Frame();
        Motor.Pulsar(KeyCode.Space);
        // A second Space one frame later, while the ball is airborne, does not jump: only one jump
        // clip has played.
        Assert.Equal(new[] { b.jump }, b.audioSound.disparos);

        var e = Nuevo<EnemyRedball>("enemiga");
        e.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        (e.redBallController, e.redballPlayer, e.agarre, e.redballEnemy) = (b, b.gameObject, a, Objeto("bolaEnemiga", false));
        (e.particlePrefab = Motor.Prefab("particula")).tag = "particula";
        e.transform.position = b.transform.position;
        Motor.Frame();
        // Overlapping the enemy kills the ball: four particles appear, the death clip plays last,
        // and lolo posts its message.
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("particula").Length);
        Assert.Equal(b.death, b.audioSound.disparos.Last());
        Assert.Contains("que virgen.", Chat);
        // The player is freed, the enemy ball is shown, the player's ball is hidden, the music
        // stops and both lights are destroyed.
        Assert.Equal((false, true, true, false, false, true), (fps.quieto, fps.canMove, e.redballEnemy.activeSelf, b.gameObject.activeSelf, a.audioRedBall.musica.isPlaying, a.luzRedBall == null && a.luzRedBall2 == null));
    }

    [Fact]
    public void Fernan_dicta_cinco_cifras_y_el_teclado_abre_la_puerta()
    {
        Armar();
        FernanObject f = casa.fernan;
        Mirar("fernanfloo", f.gameObject);
        Assert.Contains("iniciar el programa", Aviso);
        Motor.Clic();
        Assert.True(f.granny.activeSelf);
        var dichas = new List<string>();
        string antes = "";
        // Each digit is recorded when the text changes, and the loop stops at Repeticion or after
        // 1500 frames. An empty text is not recorded but still updates antes, so the same digit
        // twice in a row is caught only if the text blanks in between.
        for (int i = 0; i < 1500 && !f.Repeticion; i++)
        {
            Motor.Frame();
            if (f.textoNumero.text != antes && f.textoNumero.text != "") dichas.Add(f.textoNumero.text);
            antes = f.textoNumero.text;
        }
        Assert.Equal(f.Numeros.Select(n => n.ToString()), dichas);
        Assert.All(f.Numeros, n => Assert.InRange(n, 0, 8));
        Motor.Frame();
        // The frame after the dictation offers to repeat it.
        Assert.Contains("REPETIR", Aviso);

        Lejos(f);
        // The first look and click take the keypad; looking again gives the exit prompt.
        Mirar("pin", casa.pin.gameObject);
        Motor.Clic();
        Mirar("pin", casa.pin.gameObject);
        Assert.Contains("SALIR", Aviso);
        Teclear(f.Numeros);
        // The right five digits open the keypad door, save Level 2 and keep the player still.
        Assert.Equal(("puerta_abierta", 2, true), (casa.pin.puerta.estado, Nivel, fps.quieto));
    }

    [Fact]
    public void Un_codigo_errado_se_borra_y_E_sale_con_asteriscos()
    {
        Armar();
        PinObject pin = casa.pin;
        Mirar("pin", pin.gameObject);
        Motor.Clic();
        Mirar("pin", pin.gameObject);
        // Each digit goes up by one, so 3 becomes 4 and 8 becomes 9, and no position matches the
        // code.
        int[] mal = casa.fernan.Numeros.Select(n => (n + 1) % 10).ToArray();
        Teclear(mal.Take(4));
        Assert.Equal(string.Concat(mal.Take(4)), pin.realtextField.text);
        Teclear(mal.Skip(4));
        // The fifth wrong digit completes the code, which clears the field, opens nothing and
        // saves no level.
        Assert.Equal(("", null, 0), (pin.realtextField.text, pin.puerta.estado, Nivel));
        Mantener(KeyCode.E);
        Teclear(casa.fernan.Numeros);
        // After E leaves the keypad, typing the right code shows only five asterisks, and the door
        // stays shut.
        Assert.Equal(("*****", false, false, true, null), (pin.realtextField.text, pin.Can, fps.quieto, fps.canMove, pin.puerta.estado));
    }

    [Fact]
    public void Salen_topos_el_martillo_sigue_al_mouse_y_el_golpe_paga()
    {
        Armar();
        HudPuzzleTOPO h = casa.topo;
        Mirar("zombiepuzzle1");
        Assert.Contains("hacer la misión", Aviso);
        Motor.Clic();
        Assert.Equal((true, true, false), (a.pantallaTopo.activeSelf, fps.quieto, fps.canMove));
        // The run starts with the timer between 26.9 and 30.
        Assert.InRange(h.timer, 26.9f, 30);
        GameObject[] topos;
        while ((topos = GameObject.FindGameObjectsWithTag("Topo")).Length == 0 && Time.time < 40) Motor.Frame();
        Assert.InRange(Time.time, 5, 31);
        (Motor.Ejes["Mouse X"], Motor.Ejes["Mouse Y"]) = (100, 3);
        Motor.Frame();
        Motor.Ejes.Clear();
        // One frame of Mouse X 100 and Mouse Y 3 moves the hammer to (5, 1.8, 0).
        Cerca(new Vector3(5, 1.8f, 0), casa.martillo.transform.position);
        float t = h.timer;
        Golpe(topos[0]);
        Assert.Equal(10, h.plata);
        // A hit pays 10 and adds time: with t = 20, the timer must be at least min(32, 30) - 3.2 =
        // 26.8.
        Assert.InRange(h.timer, System.Math.Min(t + 12, 30) - 3.2f, 30);
        Golpe(topos[0]);
        // A second hit on the same mole pays nothing, and the mole is gone half a second later.
        Assert.Equal(10, h.plata);
        Motor.Correr(0.5f);
        Assert.True(topos[0] == null);
    }

    [Fact]
    public void Umbrales_derrota_con_zombi_y_con_250_E_termina()
    {
        Armar();
        HudPuzzleTOPO h = casa.topo;
        GameObject maquina = Mirar("zombiepuzzle1");
        Motor.Clic();
        GameObject molde = h.topoSpawn[0].topoPrefab;
        h.plata = 40;
        Golpe(Object.Instantiate(molde));
        // Going from 40 to 50 money sets the speed to 3 and spawner 11's longest wait to 25.
        Assert.Equal((50f, 3f, 25f), (h.plata, h.velocidad, h.topoSpawn[11].tiempoDeEsperaMax));
        h.plata = 600;
        Golpe(Object.Instantiate(molde));
        // Going from 600 to 610 sets the hammer timer to 9 and the spawners' wait to between 0 and
        // 1 s.
        Assert.Equal((9f, 0f, 1f), (casa.martillo.valorTimer, h.topoSpawn[5].tiempoDeEsperaMin, h.topoSpawn[5].tiempoDeEsperaMax));
        Assert.True(fps.quieto);
        Motor.Correr(12);
        // After 12 s the zombie is out and chasing, the player can move, and the puzzle camera has
        // been destroyed.
        Assert.Equal((true, true, false, true), (casa.zombie.gameObject.activeSelf, casa.zombie.persecucion, fps.quieto, fps.canMove));
        Assert.True(h.camaraPuzzle == null);

        Mirar("zombiepuzzle1", maquina);
        // Coming back with enough money offers to finish; E ends the run, and within 3 s every
        // mole is gone and the screen is hidden.
        Assert.Contains("lo suficiente", Aviso);
        Mantener(KeyCode.E);
        Motor.Correr(3);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Topo"));
        Assert.False(a.pantallaTopo.activeSelf);
    }

    Slot Tragamonedas(out loloTrigger lt)
    {
        var s = Nuevo<Slot>("slot");
        (s.hudPuzzleTOPO, s.jugador, s.loloo) = (casa.topo, a, casa.chat);
        // A 4-unit trigger box at (0, 0, 20); Entrar puts the player at its centre.
        lt = s.loloTrigger = Caja(new Vector3(0, 0, 20), new Vector3(4, 4, 4), trigger: true).gameObject.AddComponent<loloTrigger>();
        lt.loloo = casa.chat;
        return s;
    }

    ObjetoLector Lector()
    {
        var l = Nuevo<ObjetoLector>("lector");
        l.puerta = l.gameObject.AddComponent<Animator>();
        Mirar("lector", l.gameObject);
        return l;
    }

    [Fact]
    public void La_ruleta_da_la_SUBE_que_abre_el_lector_y_lolo_habla()
    {
        Armar();
        Slot s = Tragamonedas(out loloTrigger lt);
        casa.topo.plata = 60;
        Mirar("slot", s.gameObject);
        Assert.Contains("girar la RULETA", Aviso);
        Motor.Clic();
        // A spin costs 50: 60 becomes 10.
        Assert.Equal(10, casa.topo.plata);
        Motor.Correr(3);
        // After 3 s the spin has given the SUBE key, and lolo's trigger has its win flag set.
        Assert.Equal((true, "sube", true, true), (a.hasKey, a.tipoLlave, lt.ganaste7, a.laSube.activeSelf));
        Motor.Correr(3);
        Assert.Contains("LECTOR DE ABAJO", Chat);
        Lejos(s);
        ObjetoLector l = Lector();
        Assert.Contains("ABRIR la PUERTA", Aviso);
        Motor.Clic();
        // The reader opens with the SUBE and uses it up, leaving no key and an empty key type.
        Assert.Equal(("puerta_abierta", true, false, ""), (l.puerta.estado, l.unaVez, a.hasKey, a.tipoLlave));
        int mensajes = casa.chat.audioSource.disparos.Count;
        Entrar();
        Motor.Correr(1);
        Assert.Contains("jijiji", Chat);
        Motor.Correr(15);
        // Standing in the trigger makes lolo post jijiji within a second, then three more sounding
        // messages over the next 15 s.
        Assert.Equal(mensajes + 3, casa.chat.audioSource.disparos.Count);
    }

    [Fact]
    public void Sin_50_no_gira_gira_una_vez_y_el_lector_solo_con_la_SUBE()
    {
        Armar();
        Slot s = Tragamonedas(out _);
        Entrar();
        Mirar("slot", s.gameObject);
        Assert.Contains("DINERO INSUFICIENTE", Aviso);
        Motor.Clic();
        // With no money the click does nothing.
        Assert.False(s.unaVez);
        casa.topo.plata = 120;
        Motor.Clic();
        Motor.Clic();
        // Two clicks with 120 give a single spin: 120 - 50 = 70.
        Assert.Equal(70, casa.topo.plata);
        Lejos(s);
        (a.hasKey, a.tipoLlave) = (true, "llave");
        ObjetoLector l = Lector();
        Assert.Equal("", Aviso);
        Motor.Clic();
        // An ordinary key gives no prompt at the reader, opens nothing, stays held and starts no
        // chat.
        Assert.Equal((null, true, 0), (l.puerta.estado, a.hasKey, casa.chat.audioSource.disparos.Count));
    }

    [Fact]
    public void La_palanca_saca_los_clavos_y_cae_el_tablon()
    {
        Armar();
        var g = Nuevo<GrannyAI>("agusbob");
        g.gameObject.AddComponent<NavMeshAgent>();
        (g.animator, g.player, g.destinations) = (g.gameObject.AddComponent<Animator>(), casa.jugador.transform, new Transform[0]);
        var p = Nuevo<PalancaObject>("palanca");
        (p.palanca, p.agusbob) = (p.gameObject, g);
        a.linternaHud.SetActive(true);
        Mirar("palanca", p.gameObject);
        Assert.Contains("PALANCA", Aviso);
        Motor.Clic();
        // Taking the lever swaps the flashlight HUD for the lever HUD, sets agusbob's tiempoMaximo
        // to 3, and destroys both the lever and the table flashlight.
        Assert.Equal((true, true, false, 3f), (a.conPalanca, a.palancaHud.activeSelf, a.linternaHud.activeSelf, g.tiempoMaximo));
        Assert.True(p == null && a.linternaMesa == null);
        foreach (ClavoObject c in casa.clavos)
        {
            float y = Mirar("clavo", c.gameObject).transform.position.y;
            Assert.Contains("CLAVO", Aviso);
            Motor.Clic();
            Motor.Correr(0.6f);
            // Each pulled nail drops more than one unit within 0.6 s.
            Assert.True(c.unaVez && c.transform.position.y < y - 1);
        }
        // With both nails out the board falls free, the door is no longer held, and Level 3 is
        // saved.
        Assert.Equal((false, false, 3), (casa.tablon.rigidbody3d.isKinematic, casa.puertaVecindad.lockTablon, Nivel));
    }

    [Fact]
    public void Sin_palanca_no_hay_clavo_y_uno_no_suelta_el_tablon()
    {
        Armar();
        ClavoObject c = casa.clavos[0];
        Mirar("clavo", c.gameObject);
        Motor.Clic();
        // Without the lever, the nail gives no prompt and stays in place.
        Assert.Equal(("", false, true), (Aviso, c.unaVez, c.rigidbody3d.isKinematic));
        a.conPalanca = true;
        Motor.Clic();
        // One nail out is not enough: the board stays kinematic, the door stays held, and no level
        // is saved.
        Assert.Equal((true, true, true, 0), (c.unaVez, casa.tablon.rigidbody3d.isKinematic, casa.puertaVecindad.lockTablon, Nivel));
    }
}
