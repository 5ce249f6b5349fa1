/*
 * Drives every look-and-click interaction from a ray cast along this object's forward axis each
 * physics step. The hit collider's tag picks a prompt for textMeshPro and, while the left button
 * or E is held, an action: opening doors, reading notes, picking up items, hiding in a bed, or
 * entering minigames that teleport and freeze the player. The prompt is cleared before each cast,
 * so it stays only while the ray rests on a tagged object; misses and the noTag tag go to SinTag.
 * Held-item state lives in itemSlot, hasKey and tipoLlave, which the HUD code at the top of
 * FixedUpdate and SlotObjetosVecindad turn into visible models.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class CollisionTrigger : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip click;
    public TextMeshProUGUI textMeshPro;
    public TextMeshProUGUI textoNota;

    /// <summary>
    /// Reach of the interaction ray in world units.
    /// </summary>
    public float raycastDistance = 10f;
    public bool isTutorial;

    /// <summary>
    /// Held pick-up item: empty for none, otherwise guitarra, sombrero, telefono or botella as set
    /// by the pick-up cases; a non-empty value blocks picking up another item.
    /// </summary>
    public string itemSlot;

    public GameObject slotImg;

    public Image imagenreferencia;

    public Sprite[] imagen;

    /// <summary>
    /// Layers the ray ignores; the cast uses the inverted mask, so these layers are passed through
    /// rather than blocking it.
    /// </summary>
    public LayerMask obstacleLayer;

    public GameObject notaHUD;
    public SC_FPSController fpsController;

    public bool BoolAviso;

    public bool banacursedDone;

    public bool notaPantalla;

    public bool sotanoSePuede;

    public GameObject linterna;
    public GameObject linternaMesa;

    public GameObject redballHUD;
    public GameObject Player;
    public GameObject redball;
    public GameObject pin;
    public GameObject redballPantalla;
    public CharacterController characterController;
    public Camera CamaraPrinci;
    public AudioRedBall audioRedBall;

    public GameObject luzRedBall;
    public GameObject luzRedBall2;

    public GameObject llaveHud;

    /// <summary>
    /// Whether a key-type item is held; tipoLlave says which kind, llave or sube, and the HUD code
    /// shows the matching model.
    /// </summary>
    public bool hasKey;
    public Transform PuzzleT;
    public Animator walkanim;
    public GameObject pantallaTopo;
    public HudPuzzleTOPO hudPuzzleTOPO;

    public GameObject key3d;

    public GameObject laSube;

    public string tipoLlave;

    public CamaObject camaBug;

    public GameObject palancaHud;

    public GameObject linternaHud;

    /// <summary>
    /// Set when the lever is taken and required before any nail can be pulled.
    /// </summary>
    public bool conPalanca;


    /// <summary>
    /// Edge flag for notes: set when a note opens so a held button opens it once, cleared only
    /// while the ray is on a note and the button is up.
    /// </summary>
    private bool clickNota = false;

    public AudioClip notaClip;

    public GameObject guitarraObj;
    public GameObject botellaObj;
    public GameObject telefonoObj;
    public GameObject sombreroObj;

    /// <summary>
    /// The mole minigame exit cancels indexes 0 through 11, so this array needs at least twelve
    /// entries.
    /// </summary>
    public InstanciadorConRetrasoAleatorio[] spawnTopo;
    public AudioClip sonidoPick;

    public Image pacmanHud;
    public Sprite pacman1;
    public Sprite pacman2;

    public GameObject DonRamonIA;

    public GameObject zombie;

    public notaHUDCode notaHudCode;
    /// <summary>
    /// Input is read here in the physics step, and GetMouseButton stays true on every step the
    /// button is held, so a branch that must act once guards itself with a flag such as unaVez, Can
    /// or clickNota.
    /// </summary>
    void FixedUpdate()
    {
        // Runs before the prompt is cleared, so the sprite reflects the prompt left by the
        // previous step: a step that set a prompt shows pacman2 on the next.
        if (textMeshPro.text != "")
        {
            pacmanHud.sprite = pacman2;
        }
        else
        {
            pacmanHud.sprite = pacman1;
        }

        // Key HUD: with a key, the switch shows the key model for llave or the card model for
        // sube; without one, the slot is hidden only when no item is held, because
        // SlotObjetosVecindad uses the same HUD slot for held items.
        if (llaveHud != null)
        {
            if (hasKey)
            {
                llaveHud.SetActive(true);

                switch (tipoLlave)
                {
                    case "llave":
                        key3d.SetActive(true);
                        laSube.SetActive(false);
                        break;
                    case "sube":
                        key3d.SetActive(false);
                        laSube.SetActive(true);
                        break;
                }
            }
            else
            {
                if (itemSlot == "")
                {
                    llaveHud.SetActive(false);
                }


            }

        }

        // Return closes the note view whatever the ray is hitting.
        if (Input.GetKey(KeyCode.Return))
        {
            notaHUD.gameObject.SetActive(false);
            notaPantalla = false;
        }

        // Clearing first means any case that sets no text leaves the prompt empty, including tags
        // the switch does not list.
        textMeshPro.text = "";

        Ray ray = new Ray(transform.position, transform.forward);
        if (Physics.Raycast(ray, out RaycastHit hit, raycastDistance, ~obstacleLayer))
        {

            // The ray is drawn red on a hit and green on a miss, visible only in the Scene view.
            Debug.DrawRay(ray.origin, ray.direction * raycastDistance, Color.red);

            switch (hit.collider.tag)
            {
                // Items only get a prompt here when one is held; no click action is taken on this
                // tag.
                case "item":

                    if (itemSlot != "")
                    {
                        textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para colocar el item.";
                    }

                    break;

                case "linterna":

                    textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para agarrar la linterna.";

                    if (Input.GetMouseButton(0))
                    {
                        linternaHud.SetActive(true);
                        audioSource.PlayOneShot(click);
                        linterna.gameObject.SetActive(true);
                        // Destroying linternaMesa removes the table copy; the lever case destroys
                        // it as well.
                        Destroy(linternaMesa);
                    }
                    break;

                case "puerta":
                    var thisPuerta = hit.collider.GetComponent<PuertaObject>();

                    if (!thisPuerta.lockTablon)
                    {
                        // && binds tighter than ||, so the prompt shows for a closed unlocked
                        // door, or for a locked door when a key is held; lockTablon only hides the
                        // prompt, since the click below does not check it.
                        if (!thisPuerta.puertaAbierta && !thisPuerta.Locked || hasKey && thisPuerta.Locked)
                        {
                            textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para abrir la puerta.";
                        }
                    }
                    if (Input.GetMouseButton(0))
                    {
                        thisPuerta.Abrir();
                        textMeshPro.text = "";

                        // Key on a locked door: the first Abrir call is followed by forcing
                        // puertaAbierta false and calling Abrir again, then the key is spent and
                        // the door stays unlocked.
                        if (hasKey && thisPuerta.Locked)
                        {
                            thisPuerta.puertaAbierta = false;
                            thisPuerta.Abrir();
                            hasKey = false;
                            thisPuerta.Locked = false;
                        }
                    }
                    break;

                case "redball":
                    // An active red ball HUD means the game is already running, which blocks both
                    // the prompt and re-entry.
                    if (!redballHUD.activeSelf)
                    {
                        textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para <color=red>JUGAR A RED BALL.";
                    }


                    if (Input.GetMouseButton(0) && !redballHUD.activeSelf)
                    {
                        // The CharacterController is switched off around the teleport because an
                        // enabled controller can override a direct position change; it is back on
                        // before the camera is set to a fixed angle.
                        characterController.enabled = false;

                        Player.transform.position = redball.transform.position;
                        Player.transform.rotation = redball.transform.rotation;

                        fpsController.quieto = true;
                        fpsController.canMove = false;


                        characterController.enabled = true;

                        CamaraPrinci.transform.rotation = Quaternion.Euler(5f, 90f, 0f);
                        audioRedBall.SuenaMusica();

                        redballHUD.SetActive(true);
                    }
                    break;

                case "fernanfloo":
                    var fernan = hit.collider.GetComponent<FernanObject>();

                    // Two separate states: unaVez marks the program as started and Repeticion
                    // offers a replay; when both prompts apply the repeat text wins because it is
                    // written last.
                    if (!fernan.unaVez)
                    {
                        textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para iniciar el programa.";
                    }

                    if (fernan.Repeticion)
                    {
                        textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para REPETIR los números.";
                    }

                    if (Input.GetMouseButton(0) && !fernan.unaVez)
                    {
                        // The coroutine runs on this component, not on the FernanObject, and
                        // unaVez is set in the same step so a held button starts it once.
                        StartCoroutine(fernan.FernanInicio());
                        fernan.unaVez = true;
                        textMeshPro.text = "";
                    }

                    if (Input.GetMouseButton(0) && fernan.Repeticion)
                    {
                        textMeshPro.text = "";
                        // Clearing Repeticion right after starting d keeps a held button from
                        // starting it twice.
                        StartCoroutine(fernan.d());
                        fernan.Repeticion = false;
                    }

                    break;

                case "pin":
                    var pinScript = hit.collider.GetComponent<PinObject>();

                    textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para ESCRIBIR.";

                    // First click moves the player to the pin spot and freezes movement; Can
                    // becomes true in the same step, so the exit prompt below replaces the write
                    // prompt at once.
                    if (!pinScript.Can)
                    {
                        if (Input.GetMouseButton(0))
                        {   
                            characterController.enabled = false;

                            Player.transform.position = pin.transform.position;
                            Player.transform.rotation = pin.transform.rotation;

                            fpsController.quieto = true;
                            fpsController.canMove = false;

                            characterController.enabled = true;
                            CamaraPrinci.transform.rotation = Quaternion.Euler(5f, -90f, 0f);

                            pinScript.Can = true;
                        }
                    }

                    if (pinScript.Can)
                    {
                        textMeshPro.text = "[Presiona <color=#ff47c2>\"E\"</color>] para SALIR.";
                        // Exit only works while the ray still hits the pin; it restores movement
                        // and resets realtextField to five asterisks without moving the player
                        // back.
                        if (Input.GetKey(KeyCode.E))
                        {
                            characterController.enabled = true;
                            fpsController.quieto = false;
                            fpsController.canMove = true;
                            pinScript.realtextField.text = "*****";
                            pinScript.Can = false;
                        }
                    }
                    break;

                case "zombiepuzzle1":

                // More than 249 means 250 or more coins; E then closes the screen only if it is
                // open.
                if(hudPuzzleTOPO.plata > 249)
                {
                    textMeshPro.text = "¡Ya tenés lo suficiente! [Presioná <color=#43d14f>\"'E'\"</color>] para VOLVER.";
                    if(Input.GetKey(KeyCode.E) && pantallaTopo.activeSelf)
                    {
                        // Teardown order: the zombie is shown, live moles destroyed, all twelve
                        // spawners cancelled, the cursor relocked and hidden, movement restored,
                        // and the screen hidden last.
                        zombie.SetActive(true);
                        hudPuzzleTOPO.destruirTodosLosTopos();

                        spawnTopo[0].cancelarSpawn();
                        spawnTopo[1].cancelarSpawn();
                        spawnTopo[2].cancelarSpawn();
                        spawnTopo[3].cancelarSpawn();
                        spawnTopo[4].cancelarSpawn();
                        spawnTopo[5].cancelarSpawn();
                        spawnTopo[6].cancelarSpawn();
                        spawnTopo[7].cancelarSpawn();
                        spawnTopo[8].cancelarSpawn();
                        spawnTopo[9].cancelarSpawn();
                        spawnTopo[10].cancelarSpawn();
                        spawnTopo[11].cancelarSpawn();

                        Cursor.lockState = CursorLockMode.Locked;
                        Cursor.visible = false;

                        characterController.enabled = true;
                        fpsController.quieto = false;
                        fpsController.canMove = true;

                        pantallaTopo.SetActive(false);
                    }

                }

                // Runs after the block above, so when the screen is closed this prompt overwrites
                // the 250-coin message; while it is open, the cursor is unlocked but kept hidden
                // every step.
                if (pantallaTopo != null)
                    {
                        if (!pantallaTopo.activeSelf)
                        {
                            textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para hacer la misión.";
                        }
                        else
                        {
                            Cursor.lockState = CursorLockMode.None;
                            Cursor.visible = false;
                        }

                        // Starting the mission clears leftover moles and sets the timer to 33
                        // before teleporting the player to PuzzleT and opening the screen.
                        if (Input.GetMouseButton(0) && !pantallaTopo.activeSelf)
                        {
                        hudPuzzleTOPO.destruirTodosLosTopos();
                        hudPuzzleTOPO.timer = 33;

                        characterController.enabled = false;

                        Player.transform.position = PuzzleT.transform.position;
                        Player.transform.rotation = PuzzleT.transform.rotation;
                            fpsController.quieto = true;
                            fpsController.canMove = false;

                            characterController.enabled = true;
                            CamaraPrinci.transform.rotation = Quaternion.Euler(0f, -90f, 0f);

                            walkanim.Play("idle_Walk");

                            textMeshPro.text = "";
                            pantallaTopo.SetActive(true);
                        }

                    }

                    break;


                case "slot":
                    var slotScript = hit.collider.GetComponent<Slot>();


                    // The insufficient-money check below runs after this one and overrides its
                    // text whenever puedeGirar is false.
                    if (slotScript != null && !slotScript.unaVez && slotScript.puedeGirar)
                    {
                        textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para girar la RULETA.";
                    }
                    else
                    {
                        textMeshPro.text = "";
                    }

                    if (!slotScript.puedeGirar)
                    {
                        textMeshPro.text = "<color=#bb0000>DINERO INSUFICIENTE</color>. Necesitás <color=#ffd600>50 monedas</color> para girar la RULETA.";
                    }

                    if (slotScript != null && !slotScript.unaVez && Input.GetMouseButton(0))
                    {
                        // unaVez is set before the spin coroutine starts so a held button cannot
                        // start a second spin; nothing in this class clears it.
                        if (slotScript.puedeGirar)
                        {
                            slotScript.unaVez = true;
                            StartCoroutine(slotScript.SlotChin());
                        }
                    }
                    break;

                case "lector":
                    var lector = hit.collider.GetComponent<ObjetoLector>();

                    // The reader only reacts to a sube-type key; any other key or none leaves an
                    // empty prompt.
                    if (!lector.unaVez)
                    {
                        if (tipoLlave == "sube" && hasKey)
                        {
                            textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para ABRIR la PUERTA.";

                        }
                        else
                        {
                            textMeshPro.text = "";
                        }
                    }

                    if (!lector.unaVez && Input.GetMouseButton(0))
                    {
                        if (tipoLlave == "sube" && hasKey)
                        {
                            lector.AbrirPuerta();
                            // Using the card spends it: hasKey false and tipoLlave empty, so on
                            // the next step the key HUD hides when no item is held.
                            hasKey = false;
                            tipoLlave = "";

                        }


                    }

                    break;

                case "pala":
                    var pala = hit.collider.GetComponent<PalaObject>();


                    // Read from PlayerPrefs each step, default 0; only a stored value of exactly 1
                    // enables the first two prompts and the click.
                    int numeroPuchetas = PlayerPrefs.GetInt("moneda7", 0);

                    // Three cases: value 1 and agarrable gives agarrar; value 1 and not agarrable
                    // gives 777 monedas; anything else, such as 0, gives no tocar.
                    if (pala.agarrable == true && numeroPuchetas == 1)
                    {
                        textMeshPro.text = "<color=red>agarrar.";
                    }
                    else if (pala.agarrable == false && numeroPuchetas == 1)
                    {
                        textMeshPro.text = "<color=red>777 monedas.";
                    }
                    else
                    {
                        textMeshPro.text = "<color=red>no tocar.";
                    }

                    if (Input.GetMouseButton(0))
                    {
                        if (numeroPuchetas == 1 && pala.agarrable == true)
                        {
                            pala.CrearArchivoMonika();
                        }
                    }
                    break;

                case "cama":
                    // The prompt and click use the bed that was hit, while SinTag reads camaBug,
                    // so the leave-bed prompt follows that one field.
                    var cama = hit.collider.GetComponent<CamaObject>();


                    if (!cama.escondido)
                    {

                        textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para ESCONDERTE.";

                    }

                    if (Input.GetMouseButton(0))
                    {
                        if (!cama.escondido)
                            cama.Esconderse();

                    }
                    break;

                case "palanca":
                    var palanca = hit.collider.GetComponent<PalancaObject>();


                    textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para agarrar la <color=red>PALANCA.";


                    // Taking the lever swaps the HUD from flashlight to lever and removes the
                    // table flashlight as well.
                    if (Input.GetMouseButton(0))
                    {
                        if (palanca.palanca != null)
                        {
                            conPalanca = true;
                            linternaHud.gameObject.SetActive(false);
                            palancaHud.SetActive(true);
                            Destroy(linternaMesa);
                            palanca.destruir();

                        }

                    }
                    break;


                case "clavo":
                    var clavo = hit.collider.GetComponent<ClavoObject>();

                    // A nail needs the lever; its unaVez, set by ClavoObject.clavo, keeps each
                    // nail from being pulled twice.
                    if (!clavo.unaVez && conPalanca)
                    {
                        textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para sacar el <color=red>CLAVO.";


                    }

                    if (Input.GetMouseButton(0))
                    {
                        if (!clavo.unaVez && conPalanca)
                        {
                            clavo.clavo();
                        }

                    }
                    break;

                case "nota":

                    var nota = hit.collider.GetComponent<NotaObject>();

                    if (!notaHUD.activeSelf)
                    {
                        textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para leer la <color=green>NOTA.";
                    }
                    else
                    {
                        textMeshPro.text = "";
                    }


                    // Trace with the button held: the first step opens the note and sets
                    // clickNota, later held steps skip; releasing while looking at a note clears
                    // it so the next click can open one.
                    if (Input.GetMouseButton(0))
                    {
                        if (!clickNota)
                        {
                            if (!notaHUD.activeSelf)
                            {
                                notaHUD.SetActive(true);
                                audioSource.PlayOneShot(notaClip);

                                if (notaHudCode != null)
                                {
                                    notaHudCode.EntraNota();
                                }

                                if (nota.isDonRamon)
                                {
                                    DonRamonIA.SetActive(true);
                                }
                                textoNota.text = nota.texto;
                                clickNota = true;
                            }
                        }
                    }
                    else
                    {
                        clickNota = false;
                    }


                    break;

                case "fuente":
                    var fuente = hit.collider.GetComponent<FuenteObject>();
                    // Only a held item can be left; the click calls AgregarFuente on the fountain
                    // that was hit.
                    if (itemSlot != "")
                    {
                        textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para DEJAR el objeto en la fuente...";
                        if (Input.GetMouseButton(0))
                        {
                            textMeshPro.text = "";
                            fuente.AgregarFuente();

                        }
                    }

                    break;

                case "guitarra":

                    textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para agarrar la <color=green>GUITARRA.";

                    var dropGuitarra = hit.collider.gameObject;

                    // Pickup needs an empty hand: itemSlot records the item, SlotObjetosVecindad
                    // shows its held model, and the world object is destroyed; the other three
                    // pickups below follow the same steps.
                    if (Input.GetMouseButton(0) && itemSlot == "")
                    {
                        itemSlot = "guitarra";
                        textMeshPro.text = "";

                        SlotObjetosVecindad();

                        Destroy(dropGuitarra);
                    }
                    break;

                case "sombrero":

                    textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para agarrar el <color=green>SOMBRERO.";

                    var dropSombrero = hit.collider.gameObject;

                    if (Input.GetMouseButton(0) && itemSlot == "")
                    {
                        itemSlot = "sombrero";
                        textMeshPro.text = "";

                        SlotObjetosVecindad();
                        Destroy(dropSombrero);

                    }
                    break;

                case "telefono":

                    textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para agarrar el <color=green>TELEFONO.";

                    var dropTelefono = hit.collider.gameObject;

                    if (Input.GetMouseButton(0) && itemSlot == "")
                    {
                        itemSlot = "telefono";
                        textMeshPro.text = "";

                        SlotObjetosVecindad();
                        Destroy(dropTelefono);
                    }
                    break;

                case "botella":

                    textMeshPro.text = "[Presiona <color=#43d14f>\"CLICK IZQUIERDO\"</color>] para agarrar la <color=green>BOTELLA.";

                    var dropBotella = hit.collider.gameObject;

                    if (Input.GetMouseButton(0) && itemSlot == "")
                    {
                        itemSlot = "botella";
                        textMeshPro.text = "";

                        SlotObjetosVecindad();
                        Destroy(dropBotella);
                    }
                    break;


                // noTag is handled exactly like a miss.
                case "noTag":
                    SinTag();
                    break;

            }

        }
        else
        {
            Debug.DrawRay(ray.origin, ray.direction * raycastDistance, Color.green);
            SinTag();
        }

}

    /// <summary>
    /// Outside a bed, SinTag closes any open note through notaHudCode and clears the prompt; while
    /// camaBug is hidden it keeps the leave-bed prompt up.
    /// </summary>
    public void SinTag()
    {
        if (camaBug.escondido == false)
        {
            if (notaHUD.activeSelf)
            {
                notaHudCode.RegresarNota();
            }
            textMeshPro.text = "";
        }
        else
        {
            textMeshPro.text = "[Presiona <color=#ff47c2>\"E\"</color> para SALIR de la cama.";

        }
    }

    /// <summary>
    /// Returns control after the red ball game: movement and the CharacterController back on, both
    /// red ball lights destroyed and the music stopped.
    /// </summary>
    public void GameOverRedBall()
    {
        fpsController.quieto = false;
        fpsController.canMove = true;
        characterController.enabled = true;
        Destroy(luzRedBall);
        Destroy(luzRedBall2);
        audioRedBall.ParaMusica();
    }



    /// <summary>
    /// Shows the model for the held item: key and card models are hidden, the shared HUD slot is
    /// turned on, and one of the four item models is shown; an empty slot does nothing, and an
    /// unrecognised name leaves the four models as they were.
    /// </summary>
    public void SlotObjetosVecindad()
    {
        if (itemSlot != "")
        {
            audioSource.PlayOneShot(sonidoPick);
            key3d.SetActive(false);
            laSube.SetActive(false);

            llaveHud.SetActive(true);

            switch (itemSlot)
            {
                case "guitarra":

                    guitarraObj.SetActive(true);
                    botellaObj.SetActive(false);
                    sombreroObj.SetActive(false);
                    telefonoObj.SetActive(false);

                    break;

                case "sombrero":

                    guitarraObj.SetActive(false);
                    botellaObj.SetActive(false);
                    sombreroObj.SetActive(true);
                    telefonoObj.SetActive(false);

                    break;
                case "telefono":

                    guitarraObj.SetActive(false);
                    botellaObj.SetActive(false);
                    sombreroObj.SetActive(false);
                    telefonoObj.SetActive(true);

                    break;
                case "botella":

                    guitarraObj.SetActive(false);
                    botellaObj.SetActive(true);
                    sombreroObj.SetActive(false);
                    telefonoObj.SetActive(false);

                    break;
            }




        }
    }



}
