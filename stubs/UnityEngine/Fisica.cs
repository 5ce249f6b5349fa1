// Stand-in for Unity (UnityEngine): physics in the plainest form. Colliders are axis-aligned boxes
// (position, size and scale of the transform); rays, triggers, bodies and the character controller.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min, max;
        public Vector3 center => (min + max) / 2;
        internal bool Toca(Bounds o, float margen) =>
            min.x < o.max.x + margen && o.min.x < max.x + margen && min.y < o.max.y + margen && o.min.y < max.y + margen
            && min.z < o.max.z + margen && o.min.z < max.z + margen;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        /// <summary>
        /// Every collider here is a box of this size, not only BoxCollider. In Unity the base
        /// Collider has no size and each kind keeps its own shape.
        /// </summary>
        public Vector3 size = Vector3.one;

        protected virtual Vector3 Tamano => size;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, medio = Vector3.Scale(Tamano, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))) / 2;
                Vector3 c = transform.position + Vector3.Scale(center, s);
                return new Bounds { min = c - medio, max = c + medio };
            }
        }

        internal bool Activo => enabled && !destruido && gameObject.activeInHierarchy;
        /// <summary>A trigger pair is reported only when one of the two has a body: a CharacterController, or a
        /// Rigidbody on its object or above.</summary>
        internal bool ConCuerpo => this is CharacterController || Physics.Cuerpo<Rigidbody>(transform);
    }

    public class BoxCollider : Collider { }

    public class CharacterController : Collider
    {
        public float height = 2f, radius = 0.5f;
        public bool isGrounded { get; private set; }
        protected override Vector3 Tamano => new Vector3(radius * 2, height, radius * 2);

        /// <summary>Moves the transform; a downward move stops on the top of a collider below, or of one
        /// that its lower half has sunk into.</summary>
        public void Move(Vector3 movimiento)
        {
            if (!enabled) return;
            // Horizontal motion passes through colliders here, unlike Unity, whose Move stops and
            // slides along them.
            Vector3 p = transform.position + new Vector3(movimiento.x, 0, movimiento.z);
            transform.position = p;
            isGrounded = false;
            if (movimiento.y < 0)
            {
                Bounds caja = bounds;
                float pie = caja.min.y, destino = pie + movimiento.y;
                var bajo = Physics.Colisionadores().Where(c => c != this && !c.isTrigger && c.gameObject != gameObject).Select(c => c.bounds)
                    .Where(b => b.min.x < caja.max.x && caja.min.x < b.max.x && b.min.z < caja.max.z && caja.min.z < b.max.z
                        && b.max.y <= caja.center.y && b.max.y >= destino).ToList();
                if (bajo.Count > 0)
                {
                    movimiento.y = bajo.Max(b => b.max.y) - pie;
                    isGrounded = true;
                }
            }
            transform.position = p + new Vector3(0, movimiento.y, 0);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> pares = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider2D, Collider2D)> pares2D = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reiniciar() { pares.Clear(); pares2D.Clear(); }

        /// <summary>Whether the object or one above it has the body (Rigidbody or Rigidbody2D).</summary>
        internal static bool Cuerpo<T>(Transform t) where T : Component => t != null && (t.GetComponent<T>() != null || Cuerpo<T>(t.parent));

        internal static List<Collider> Colisionadores() =>
            Motor.Objetos().Where(g => g.activeInHierarchy).SelectMany(g => g.componentes.OfType<Collider>()).Where(c => c.enabled).ToList();

        public static bool Raycast(Vector3 origen, Vector3 direccion, out RaycastHit hit, float distancia) =>
            Raycast(new Ray(origen, direccion), out hit, distancia, ~0);

        /// <summary>The nearest collider in the mask that the ray enters; one it starts inside is not hit.</summary>
        public static bool Raycast(Ray rayo, out RaycastHit hit, float distancia, int mascara)
        {
            hit = default;
            float mejor = float.MaxValue;
            foreach (Collider c in Colisionadores().Where(c => (mascara & (1 << c.gameObject.layer)) != 0))
            {
                Bounds b = c.bounds;
                float entrada = float.MinValue, salida = float.MaxValue;
                bool fuera = false;
                for (int eje = 0; eje < 3; eje++)
                {
                    float o = Eje(rayo.origin, eje), d = Eje(rayo.direction, eje), min = Eje(b.min, eje), max = Eje(b.max, eje);
                    if (Math.Abs(d) < 1e-7f) { fuera |= o < min || o > max; continue; }
                    float t1 = (min - o) / d, t2 = (max - o) / d;
                    entrada = Math.Max(entrada, Math.Min(t1, t2));
                    salida = Math.Min(salida, Math.Max(t1, t2));
                }
                if (fuera || entrada > salida || entrada < 0 || entrada > distancia || entrada >= mejor) continue;
                mejor = entrada;
                hit = new RaycastHit { collider = c, distance = entrada, point = rayo.origin + rayo.direction * entrada };
            }
            return hit.collider != null;
        }

        static float Eje(Vector3 v, int eje) => eje == 0 ? v.x : eje == 1 ? v.y : v.z;

        /// <summary>One physics step: bodies move, then triggers and 2D contacts are reported.</summary>
        internal static void Paso(float dt)
        {
            foreach (GameObject g in Motor.Objetos().Where(g => g.activeInHierarchy).ToList())
            {
                Rigidbody rb = g.GetComponent<Rigidbody>();
                if (rb != null && !rb.isKinematic)
                {
                    if (rb.useGravity) rb.velocity += gravity * dt;
                    // Bodies move and fall straight through other solid colliders here, whereas
                    // Unity would stop them on contact.
                    g.transform.position += rb.velocity * dt;
                }
                Rigidbody2D rb2 = g.GetComponent<Rigidbody2D>();
                if (rb2 != null && !rb2.isKinematic)
                {
                    rb2.velocity += (Vector2)gravity * rb2.gravityScale * dt;
                    g.transform.position += (Vector3)(rb2.velocity * dt);
                }
            }

            List<Collider> todos = Colisionadores();
            var ahora = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < todos.Count; i++)
                for (int j = i + 1; j < todos.Count; j++)
                {
                    Collider a = todos[i], b = todos[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !(a.ConCuerpo || b.ConCuerpo) || !a.bounds.Toca(b.bounds, 0)) continue;
                    // No OnTriggerEnter is sent here, so a new pair first gets OnTriggerStay.
                    // Unity sends OnTriggerEnter on the step the contact begins.
                    ahora.Add((a, b));
                    if (a.Activo && b.Activo) Motor.Mensaje(a.gameObject, "OnTriggerStay", b);
                    if (a.Activo && b.Activo) Motor.Mensaje(b.gameObject, "OnTriggerStay", a);
                }
            foreach (var (a, b) in pares.Where(p => !ahora.Contains(p) && p.Item1.Activo && p.Item2.Activo))
            {
                Motor.Mensaje(a.gameObject, "OnTriggerExit", b);
                Motor.Mensaje(b.gameObject, "OnTriggerExit", a);
            }
            pares = ahora;
            Paso2D();
        }

        const float piel = 0.01f;

        static void Paso2D()
        {
            List<Collider2D> todos = Physics2D.Colisionadores();
            var ahora = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < todos.Count; i++)
                for (int j = i + 1; j < todos.Count; j++)
                {
                    Collider2D a = todos[i], b = todos[j];
                    if (a.gameObject == b.gameObject) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (!(Cuerpo<Rigidbody2D>(a.transform) || Cuerpo<Rigidbody2D>(b.transform)) || !a.bounds.Toca(b.bounds, 0)) continue;
                        // 2D trigger pairs get only OnTriggerStay2D here, with no enter or exit
                        // message as Unity sends.
                        Motor.Mensaje(a.gameObject, "OnTriggerStay2D", b);
                        if (b.Activo && a.Activo) Motor.Mensaje(b.gameObject, "OnTriggerStay2D", a);
                        continue;
                    }
                    if (!a.bounds.Toca(b.bounds, piel)) continue;
                    ahora.Add((a, b));
                    Vector2 normal = Separar(a, b);
                    if (pares2D.Contains((a, b))) continue;
                    Motor.Mensaje(a.gameObject, "OnCollisionEnter2D", new Collision2D(b, normal));
                    Motor.Mensaje(b.gameObject, "OnCollisionEnter2D", new Collision2D(a, -normal));
                    pares2D.Add((a, b));
                }
            pares2D = ahora;
        }

        /// <summary>Pushes a moving body out of the other along the shallower axis and stops it there;
        /// returns the contact normal seen by a (from b toward a).</summary>
        static Vector2 Separar(Collider2D a, Collider2D b)
        {
            Bounds ba = a.bounds, bb = b.bounds;
            float dx = Math.Min(ba.max.x, bb.max.x) - Math.Max(ba.min.x, bb.min.x), dy = Math.Min(ba.max.y, bb.max.y) - Math.Max(ba.min.y, bb.min.y);
            Vector2 normal = dx < dy ? new Vector2(ba.center.x < bb.center.x ? -1 : 1, 0) : new Vector2(0, ba.center.y < bb.center.y ? -1 : 1);
            float hundido = Math.Max(0, Math.Min(dx, dy));
            Rigidbody2D ra = a.GetComponent<Rigidbody2D>(), rb = b.GetComponent<Rigidbody2D>();
            if (ra != null && !ra.isKinematic) Detener(ra, normal, hundido);
            else if (rb != null && !rb.isKinematic) Detener(rb, -normal, hundido);
            return normal;
        }

        static void Detener(Rigidbody2D cuerpo, Vector2 normal, float hundido)
        {
            cuerpo.transform.position += (Vector3)(normal * hundido);
            float contra = Vector2.Dot(cuerpo.velocity, normal);
            if (contra < 0) cuerpo.velocity -= normal * contra;
        }
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        internal Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0);
                var medio = new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0) / 2;
                return new Bounds { min = new Vector3(c.x - medio.x, c.y - medio.y, -1), max = new Vector3(c.x + medio.x, c.y + medio.y, 1) };
            }
        }

        internal bool Activo => enabled && !destruido && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D { }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;

        /// <summary>
        /// The force is not divided by a mass here, so every body acts as mass 1, unlike Unity.
        /// </summary>
        public void AddForce(Vector2 fuerza, ForceMode2D modo = ForceMode2D.Force) =>
            velocity += fuerza * (modo == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public readonly Collider2D collider;
        public readonly ContactPoint2D[] contacts;
        public GameObject gameObject => collider.gameObject;
        internal Collision2D(Collider2D otro, Vector2 normal) { collider = otro; contacts = new[] { new ContactPoint2D { normal = normal } }; }
    }

    public static class Physics2D
    {
        internal static List<Collider2D> Colisionadores() =>
            Motor.Objetos().Where(g => g.activeInHierarchy).SelectMany(g => g.componentes.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        /// <summary>The first collider in the mask whose box meets the circle.</summary>
        public static Collider2D OverlapCircle(Vector2 punto, float radio, int mascara) =>
            Colisionadores().FirstOrDefault(c => (mascara & (1 << c.gameObject.layer)) != 0 && DentroDe(c.bounds, punto, radio));

        static bool DentroDe(Bounds b, Vector2 p, float radio)
        {
            float x = Mathf.Clamp(p.x, b.min.x, b.max.x) - p.x, y = Mathf.Clamp(p.y, b.min.y, b.max.y) - p.y;
            return x * x + y * y <= radio * radio;
        }
    }
}
