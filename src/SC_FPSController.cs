/*
 * First-person controller for a CharacterController: mouse look, walking, running with a stamina
 * bar, a coyote-time jump, a crouch height and a death sequence. Each Update builds moveDirection
 * from input, carries its vertical part across frames for jumps and gravity, and moves only while
 * canMove. Other scripts steer it through canMove, quieto, death and the jumpscare transforms.
 * Once death is set, the camera is pinned to jumpscareTranform and turned toward EnemyTransform,
 * and after one second the GameOver scene loads. Hardcore and rapido PlayerPrefs scale the run
 * speed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering.PostProcessing;

[RequireComponent(typeof(CharacterController))]
public class SC_FPSController : MonoBehaviour
{
    [SerializeField] public Camera playerCamera;
    /// <summary>
    /// Static, so it is shared by every instance and survives scene loads; Start resets it to
    /// false.
    /// </summary>
    public static bool persecucion = false;
    public BrightContrastEffect bright;
    public Animator banaAnim;
    public Animator camAnim;
    public bool death = false;
    Vector3 moveDirection = Vector3.zero;

    public float walkingSpeed = 7.5f;
    public float runningSpeed = 11.5f;
    public float crouchingSpeed = 3f; // Velocidad al agacharse
    public float jumpSpeed = 8f;
    public float gravity = 20f;
    public float standingHeight = 2f; // Altura cuando estamos de pie
    public float crouchingHeight = 1f; // Altura al agacharse
    public CharacterController characterController;

    public float lookSpeed = 2f;
    public float lookXLimit = 75f;
    public bool canMove = true;
    float rotationX = 0;

    private float originalControllerHeight; // Para guardar la altura original
    public float raycastLength = 1f; // Longitud de los raycasts

    public Transform EnemyTransform;
    public Transform jumpscareTranform;
    public GameObject Bananirou;
    public GameObject Brazo;
    private bool isCrouching = false; // Indica si estoy agachado o no

    /// <summary>
    /// Stamina from 0 to 1, shown on sliderCorrer; running drains and refills it and chooses
    /// runningSpeed from it.
    /// </summary>
    public float valorCorrer = 1;
    public Slider sliderCorrer;
    public float timeDeath = 0;
    public float coyoteTime = 0.1f; // Tiempo de margen en segundos
    private float coyoteTimer;      // Temporizador para el margen de salto

    public bool quieto = false;
    public float velocidadAdicionalCORRER = 0;
    public float velocidadAdicionalCORRERHardcore = 0;
    public float tiempodeAgotamientoAdicional = 0;

    public bool estaCorriendo = false;
    public GameObject cuerpoBana;
    public GameObject linternaBana;

    public bool Caminando = false;
    public bool Sudando = false;

    public PostProcessVolume postProcessVolume; // Asigna el volumen en el Inspector
    public GameObject hud;

    public bool agachado = false;
    public Transform playerHead;
    public float impulsoDown;
    public Pausa pausa;
    void Start()
    {
        persecucion = false;
        characterController = GetComponent<CharacterController>();
        originalControllerHeight = characterController.height;

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        //HARDCORE
        int hardcorePlayerPrefs = PlayerPrefs.GetInt("hardcore", 0);
        //RAPIDOPLAYERPREFS

        int rapidoPlayerPrefs = PlayerPrefs.GetInt("rapido", 0);

        // Hardcore replaces the bonus first and rapido doubles whatever results, so both can
        // apply: hardcore 1.5 with rapido gives 3.
        if (hardcorePlayerPrefs == 1 && velocidadAdicionalCORRERHardcore > 0)
            velocidadAdicionalCORRER = velocidadAdicionalCORRERHardcore;

        if (rapidoPlayerPrefs == 1)
            velocidadAdicionalCORRER *= 2;

    }

    void cambiarBool()
    {
        if (agachado)
        {
            agachado = false;
        }
        else
        {
            agachado = true;
        }
    }

    void Update()
    {
        if (!characterController.isGrounded) // Si está en el aire
        {
            coyoteTimer += Time.deltaTime; // Incrementa el temporizador cuando está en el aire
        }
        else
        {
            coyoteTimer = 0; // Reinicia el temporizador si está en el suelo
        }

        // Verifica si el jugador está en el suelo o dentro del margen permitido
        if (Input.GetButtonDown("Jump") && coyoteTimer < coyoteTime)
        {
            // Realiza el salto
            moveDirection.y = jumpSpeed;
            // Closes the window, so a second press while rising gives no second jump.
            coyoteTimer = coyoteTime;
        }

        if (playerHead != null)
        {
            RaycastHit hit;

            // Anything within raycastLength above the head sets the vertical speed to impulsoDown,
            // so upward speed is replaced on hitting a ceiling.
            if (Physics.Raycast(playerHead.position, Vector3.up, out hit, raycastLength))
            {
                moveDirection.y = impulsoDown;
                Debug.DrawRay(playerHead.position, Vector3.up * raycastLength, Color.green);
            }
            else
            {
                Debug.DrawRay(playerHead.position, Vector3.up * raycastLength, Color.red);
            }
        }

        // Si estoy agachado, mantengo una altura mínima para que pueda moverme bajo hitboxes más bajas
        if (agachado)
        {
            // With standingHeight 2 this gives 0.5; the height is set every frame, so only
            // agachado decides it.
            characterController.height = standingHeight / 4;
        }
        else
        {
            characterController.height = 2.594094f; // Restaura la altura original
        }

        PostProcessProfile profile = postProcessVolume.profile;

        // Verificar si el perfil y el componente Vignette existen
        if (profile != null && profile.TryGetSettings<Vignette>(out Vignette vignette))
        {
            // Cambiar la intensidad dependiendo de las condiciones
            vignette.intensity.value = Sudando ? 0.7f : 0.4f;
        }

        if (sliderCorrer != null) sliderCorrer.value = valorCorrer;

        // Get movement direction
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        Vector3 right = transform.TransformDirection(Vector3.right);

        // Press Left Shift to run
        Vector2 input = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")).normalized;
        bool isRunning = Input.GetKey(KeyCode.LeftShift);
        // Shift picks runningSpeed whenever held, even without movement, and that value was set by
        // running on the previous frame; isCrouching only applies without Shift.
        float curSpeedX = canMove ? (isRunning ? runningSpeed : isCrouching ? crouchingSpeed : walkingSpeed) * input.y : 0;
        float curSpeedY = canMove ? (isRunning ? runningSpeed : isCrouching ? crouchingSpeed : walkingSpeed) * input.x : 0;

        // Guarda tu componente `y` antes de recalcular `moveDirection`
        float moveDirectionY = moveDirection.y;

        // Calcula el movimiento en los ejes `x` y `z`
        moveDirection = (forward * curSpeedX) + (right * curSpeedY);
        // Rescales the combined vector to the length of the two speeds; since input was
        // normalized, input (1,1) at 7.5 gives about 5.3 per axis and 7.5 in total, the same as
        // straight ahead.
        moveDirection = moveDirection.normalized * Mathf.Sqrt(curSpeedX * curSpeedX + curSpeedY * curSpeedY);

        // GrannyDetector reads Caminando; it is false whenever canMove is false, since both speeds
        // are then 0.
        if (curSpeedX != 0 || curSpeedY != 0)
        {
            Caminando = true;
        }
        else
        {
            Caminando = false;
        }

        //running
        if (isRunning && curSpeedX != 0 || isRunning && curSpeedY != 0)
        {
            running(true, curSpeedX, curSpeedY);
        }
        else
        {
            running(false, curSpeedX, curSpeedY);
            estaCorriendo = false;
        }

        // Manejo del salto
        if (Input.GetButtonDown("Jump") && canMove && characterController.isGrounded)
        {
            moveDirection.y = jumpSpeed;
        }
        else
        {
            // Restores the vertical speed saved before the rebuild, which keeps the coyote jump,
            // the ceiling push and last frame's gravity.
            moveDirection.y = moveDirectionY; // Usa la componente `y` original
        }

        // Aplica gravedad
        if (!characterController.isGrounded)
        {
            // Gravity accumulates in the carried vertical part while airborne; this step does not
            // reset it on landing.
            moveDirection.y -= gravity * Time.deltaTime;
        }

        // Movimiento del jugador
        if (canMove && !isCrouching)
        {
            // The HUD is hidden whenever movement is frozen, as during FuenteObject's cutscene.
            hud.SetActive(true);
            characterController.Move(moveDirection * Time.deltaTime);
        }
        else
        {
            hud.SetActive(false);
        }

        // Control de la cámara
        if (!death&&!pausa.isPaused)
        {
            // quieto freezes only the view; pause blocks looking, and death overrides both.
            if (!quieto)
            {
                rotationX += -Input.GetAxis("Mouse Y") * lookSpeed;
                rotationX = Mathf.Clamp(rotationX, -lookXLimit, lookXLimit);
                playerCamera.transform.localRotation = Quaternion.Euler(rotationX, 0, 0);
                transform.rotation *= Quaternion.Euler(0, Input.GetAxis("Mouse X") * lookSpeed, 0);
            }
        }
        else if (death)
        {
            characterController.enabled = false;
            // A Lerp factor of Time.deltaTime * 15 closes most of the gap toward the enemy within
            // a few frames, while the position snaps to the jumpscare point every frame.
            var rotation = Quaternion.LookRotation(EnemyTransform.position - playerCamera.transform.position);
            playerCamera.transform.rotation = Quaternion.Lerp(playerCamera.transform.rotation, rotation, Time.deltaTime * 15f);
            playerCamera.transform.position = jumpscareTranform.transform.position;
            Destroy(Bananirou);
            Destroy(Brazo);
            walkingSpeed = 0;
            runningSpeed = 0;
            SetCanMove(false);
        }

        if (curSpeedX != 0 || curSpeedY != 0)
        {
            if (banaAnim != null)
                banaAnim.SetBool("walk", true);

            camAnim.SetBool("camina", true);
        }
        else
        {
            if (banaAnim != null)
                banaAnim.SetBool("walk", false);


            camAnim.SetBool("camina", false);
        }

        if (death)
        {
            if (cuerpoBana != null)
                Destroy(cuerpoBana);
            if (linternaBana != null)
                Destroy(linternaBana);

            // One second after death, the check below loads GameOver.
            timeDeath += Time.deltaTime;
        }

        if (timeDeath > 1)
        {
            SceneManager.LoadScene("GameOver");
        }
    }

    public void declararPosicionesJumpscare(Transform enemigo, Transform puntoJumpscare)
    {
        // JumpscareRedBall sets the same two fields directly; both must be set before death, since
        // the death branch reads them every frame.
        EnemyTransform = enemigo;
        jumpscareTranform = puntoJumpscare;
    }

    void running(bool run, float speedX, float speedY)
    {
        if (run == true)
        {
            // Example with tiempodeAgotamientoAdicional 1: running drains 0.3 per second, so a
            // full bar lasts about 3.3 s; resting refills 0.2 plus 0.01, that is 0.21 per second,
            // about 4.8 s from empty.
            valorCorrer = valorCorrer - Time.deltaTime * 0.3f * tiempodeAgotamientoAdicional;
            if (banaAnim != null)
            {
                camAnim.SetBool("corre", true);
                banaAnim.speed = 1.6f;
            }

            estaCorriendo = true;
        }
        else
        {
            if (banaAnim != null)
            {
                camAnim.SetBool("corre", false);
                banaAnim.speed = 1f;
            }
            valorCorrer = valorCorrer + Time.deltaTime * 0.2f * tiempodeAgotamientoAdicional;
            estaCorriendo = false;
        }

        // This 0.01 refill does not scale with tiempodeAgotamientoAdicional, so stamina still
        // recovers when that factor is 0.
        if (run == false)
        {
            valorCorrer = valorCorrer + Time.deltaTime * 0.01f;
        }

        // Example: velocidadAdicionalCORRER 1 gives 80 with stamina left and 25 once empty; the
        // empty branch also holds the bar at 0.
        if (valorCorrer > 0)
        {
            runningSpeed = 80 * velocidadAdicionalCORRER;
        }
        else
        {
            if (banaAnim != null)
            {
                camAnim.SetBool("corre", false);
                banaAnim.speed = 1f;
            }
            valorCorrer = 0;
            runningSpeed = 25 * velocidadAdicionalCORRER;
        }

        if (valorCorrer > 1)
        {
            valorCorrer = 1;
        }
    }

    public void SetCanMove(bool value)
    {
        canMove = value;
    }
}
