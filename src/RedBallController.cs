using UnityEngine;

/// <summary>
/// 2D ball with eased horizontal speed, grounded jump and a bounce impulse on every collision.
/// </summary>
public class RedBallController : MonoBehaviour
{
    public float maxMoveForce = 10f;        // Fuerza máxima de movimiento
    public float accelerationTime = 1.5f;    // Tiempo para alcanzar la fuerza máxima
    public float jumpForce = 8f;             // Fuerza vertical del salto en el eje Y
    public float maxJumpForce = 10f;         // Fuerza máxima en el eje Y.
    public float bounceForce = 5f;           // Fuerza de rebote con colisionadores
    public float checkRadius = 0.1f;         // Radio de detección del suelo

    private float currentSpeed = 0f;         // Velocidad actual del objeto
    private float targetSpeed = 0f;          // Velocidad objetivo del objeto
    private Rigidbody2D rb;                  // Referencia al componente Rigidbody2D
    private bool isGrounded;                 // Indica si el objeto está en el suelo

    public Transform groundCheck;         // Transform para detectar el suelo
    public LayerMask groundLayer;         // Capa del suelo, que es a lo que se le aplicará la gravedad personalizada
    public AudioSource audioSound;          // Donde se va a emitir el sonido
    public AudioClip jump;                  // Sonido de salto
    public AudioClip death;                 // Sonido de muerte

    public lolo loloo;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        currentSpeed = 0f;
        targetSpeed = 0f; // Comienza sin aceleración
    }

    /// <summary>
    /// Runs in Update, so velocity is written each rendered frame rather than each physics step.
    /// </summary>
    void Update()
    {
        // Comprobar si estamos en el suelo
        isGrounded = Physics2D.OverlapCircle(groundCheck.position, checkRadius, groundLayer);

        // Obtener entrada horizontal
        float input = Input.GetAxis("Horizontal");

        // Determinar la velocidad objetivo
        targetSpeed = input * maxMoveForce;

        // Incrementar la velocidad de manera uniforme
        currentSpeed = Mathf.MoveTowards(currentSpeed, targetSpeed, maxMoveForce * Time.deltaTime / accelerationTime);

        // Aplicar la velocidad al Rigidbody
        rb.velocity = new Vector2(currentSpeed, rb.velocity.y);

        // Verificar si el objeto ha dejado de moverse
        if (input == 0f)
        {
            // Has no effect here, since targetSpeed is recomputed from input next frame.
            targetSpeed = 0f; // Reinicia la aceleración al dejar de mover el objeto
        }

        // Salto si está en el suelo y se presiona la tecla de salto
        if (isGrounded && Input.GetKeyDown(KeyCode.Space))
        {
            audioSound.PlayOneShot(jump);
            // Sets vertical speed outright instead of adding force, so each jump has the same
            // height whatever the fall speed.
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
        }
    }

    /// <summary>
    /// Adds a reflected impulse on every contact, floor landings included; only the first contact
    /// point is used.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Calcular la dirección del rebote
        Vector2 normal = collision.contacts[0].normal; // Obtener la normal de la colisión
        Vector2 reflectedVelocity = Vector2.Reflect(rb.velocity, normal.normalized);
        
        // Aplicar una fuerza en la dirección reflejada para el rebote
        rb.AddForce(reflectedVelocity * bounceForce, ForceMode2D.Impulse);
    }

    /// <summary>
    /// Shows the chat taunt and plays the death sound.
    /// </summary>
    public void muertesound()
    {
        loloo.redballGameOver();
        audioSound.PlayOneShot(death);
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(groundCheck.position, checkRadius);
    }
}
