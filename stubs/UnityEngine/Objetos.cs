// Stand-in for Unity (UnityEngine): objects, game objects, components, transforms and behaviours.
// Only what the scripts in src/ use, run by the host's loop in Motor.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type tipo;
        public RequireComponent(Type tipo) { this.tipo = tipo; }
    }

    public class Object
    {
        string nombre;
        internal bool destruido;

        public virtual string name { get => nombre; set => nombre = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNulo = a is null || a.destruido, bNulo = b is null || b.destruido;
            return aNulo || bNulo ? aNulo && bNulo : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o == null);
        public override bool Equals(object o) => o is Object otro ? this == otro : o is null && destruido;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        /// <summary>Destroy is done at the end of the frame; a null or destroyed object is ignored.</summary>
        public static void Destroy(Object o)
        {
            if (o != null) Motor.DestruirAlFinal(o);
        }

        public static void Destroy(Object o, float t)
        {
            if (o != null) Motor.destruirLuego.Add((o, Time.tiempo + t));
        }

        public static T Instantiate<T>(T original) where T : Object => Clonar(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clonar(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clonar(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clonar(original, parent, true, position, rotation);

        static T Clonar<T>(T original, Transform padre, bool enMundo, Vector3 posicion, Quaternion rotacion) where T : Object
        {
            GameObject fuente = original as GameObject ?? (original as Component)?.gameObject;
            // Only game objects and components can be copied here; Unity's Instantiate also copies
            // other objects such as materials or scriptable objects.
            if (fuente == null) throw new ArgumentException("Instantiate: the original is null or not a scene object");
            var mapa = new Dictionary<Object, Object>();
            GameObject clon = Clonador.Copiar(fuente, mapa);
            clon.name = fuente.name + "(Clone)";
            if (padre != null) clon.transform.SetParent(padre, false);
            if (enMundo) { clon.transform.position = posicion; clon.transform.rotation = rotacion; }
            Motor.Despertar(clon);
            return (T)mapa[original];
        }
    }

    /// <summary>Copies a hierarchy with its components; references inside it point into the copy.</summary>
    static class Clonador
    {
        internal static GameObject Copiar(GameObject fuente, Dictionary<Object, Object> mapa)
        {
            var pares = new List<(Component, Component)>();
            GameObject clon = CopiarObjeto(fuente, mapa, pares);
            foreach (var (a, b) in pares) CopiarCampos(a, b, mapa);
            return clon;
        }

        static GameObject CopiarObjeto(GameObject fuente, Dictionary<Object, Object> mapa, List<(Component, Component)> pares)
        {
            var clon = new GameObject(fuente.name) { tag = fuente.tag, layer = fuente.layer };
            clon.activo = fuente.activo;
            mapa[fuente] = clon;
            Transform t = fuente.transform;
            if (t is RectTransform rect) clon.AddComponent<RectTransform>().anchoredPosition = rect.anchoredPosition;
            clon.transform.localPosition = t.localPosition;
            clon.transform.localRotation = t.localRotation;
            clon.transform.localScale = t.localScale;
            mapa[t] = clon.transform;
            foreach (Component c in fuente.componentes.ToList())
            {
                if (c is Transform || c.destruido) continue;
                var nuevo = (Component)Activator.CreateInstance(c.GetType());
                clon.Agregar(nuevo);
                mapa[c] = nuevo;
                pares.Add((c, nuevo));
            }
            foreach (Transform hijo in t.hijos.ToList())
                CopiarObjeto(hijo.gameObject, mapa, pares).transform.SetParent(clon.transform, false);
            return clon;
        }

        static void CopiarCampos(Component a, Component b, Dictionary<Object, Object> mapa)
        {
            const System.Reflection.BindingFlags campos = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
            // Every instance field is copied here, public or private, serialized or not, except
            // delegates; Unity copies only serialized fields and leaves the rest as the new
            // component's constructor and field initializers set them.
            for (Type tipo = a.GetType(); tipo != typeof(Component); tipo = tipo.BaseType)
                foreach (var campo in tipo.GetFields(campos))
                {
                    if (typeof(Delegate).IsAssignableFrom(campo.FieldType)) continue;
                    campo.SetValue(b, Remapear(campo.GetValue(a), mapa));
                }
            (b as MonoBehaviour)?.Reiniciar();
        }

        static object Remapear(object valor, Dictionary<Object, Object> mapa)
        {
            switch (valor)
            {
                case Object o: return mapa.TryGetValue(o, out Object c) ? c : o;
                case Array arreglo:
                    var copia = (Array)arreglo.Clone();
                    for (int i = 0; i < copia.Length; i++) copia.SetValue(Remapear(copia.GetValue(i), mapa), i);
                    return copia;
                // Dictionaries are copied entry by entry with no remapping of the references they
                // hold; Unity does not serialize dictionaries, so a Unity clone keeps whatever its
                // field initializer builds.
                case IDictionary dic:
                    var nuevoDic = (IDictionary)Activator.CreateInstance(dic.GetType());
                    foreach (DictionaryEntry e in dic) nuevoDic[e.Key] = e.Value;
                    return nuevoDic;
                case IList lista when lista.GetType().IsGenericType:
                    var nueva = (IList)Activator.CreateInstance(lista.GetType());
                    foreach (object e in lista) nueva.Add(Remapear(e, mapa));
                    return nueva;
                default: return valor;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> componentes = new List<Component>();
        internal bool activo = true;
        internal bool esPrefab;
        public string tag { get; set; } = "Untagged";
        public int layer;
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;

        public GameObject() : this("GameObject") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Agregar(transform);
            Motor.Registrar(this);
        }

        public bool activeSelf => activo;
        public bool activeInHierarchy => !destruido && activo && (transform.parent == null ? !esPrefab : transform.parent.gameObject.activeInHierarchy);
        internal bool EnEscena => !destruido && (transform.parent == null ? !esPrefab : transform.parent.gameObject.EnEscena);

        public void SetActive(bool valor)
        {
            if (activo == valor) return;
            var antes = Motor.Jerarquia(this).Where(g => g.activeInHierarchy).ToList();
            activo = valor;
            if (valor) Motor.Despertar(this);
            else foreach (GameObject g in antes) Motor.Desactivado(g);
        }

        internal void Agregar(Component c)
        {
            c.gameObject = this;
            componentes.Add(c);
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type tipo)
        {
            foreach (RequireComponent r in tipo.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.tipo) == null) AddComponent(r.tipo);
            var c = (Component)Activator.CreateInstance(tipo);
            if (c is Transform nueva)
            {
                Transform vieja = transform;
                nueva.localPosition = vieja.localPosition; nueva.localRotation = vieja.localRotation; nueva.localScale = vieja.localScale;
                foreach (Transform hijo in vieja.hijos.ToList()) hijo.SetParent(nueva, false);
                Transform padre = vieja.parent;
                componentes.Remove(vieja);
                vieja.destruido = true;
                transform = nueva;
                Agregar(nueva);
                if (padre != null) { padre.hijos.Remove(vieja); nueva.SetParent(padre, false); }
                return nueva;
            }
            // Unity's serializer never leaves a serialized string field null: it starts as "".
            if (c is MonoBehaviour)
                foreach (var f in tipo.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                    if (f.FieldType == typeof(string) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && f.GetValue(c) == null) f.SetValue(c, "");
            // No Awake or OnEnable is called here, whereas Unity runs them inside AddComponent
            // when the game object is active.
            Agregar(c);
            return c;
        }

        public Component GetComponent(Type tipo) => componentes.FirstOrDefault(c => !c.destruido && tipo.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy && EnEscena) return default;
            T propio = GetComponent<T>();
            if (propio != null && !(propio is Object o && o == null)) return propio;
            foreach (Transform hijo in transform.hijos)
            {
                T encontrado = hijo.gameObject.GetComponentInChildren<T>();
                if (encontrado != null) return encontrado;
            }
            return default;
        }

        public bool CompareTag(string etiqueta) => tag == etiqueta;

        public void SendMessage(string metodo) => Motor.Mensaje(this, metodo);

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string etiqueta) =>
            Motor.Objetos().Where(g => g.activeInHierarchy && g.tag == etiqueta).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string etiqueta) => gameObject.CompareTag(etiqueta);
        public void SendMessage(string metodo) => gameObject.SendMessage(metodo);
    }

    public class Behaviour : Component
    {
        bool habilitado = true;
        public bool enabled
        {
            get => habilitado;
            set
            {
                if (habilitado == value) return;
                habilitado = value;
                if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy && mb.despierto)
                    Motor.Llamar(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool despierto, iniciado;

        internal void Reiniciar() { despierto = false; iniciado = false; }

        /// <summary>Runs the routine at once up to its first yield; the loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator rutina)
        {
            var c = new Coroutine(this, rutina);
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                // Returns a coroutine that never runs, whereas Unity's StartCoroutine returns null
                // in this case.
                return c;
            }
            Motor.corrutinas.Add(c);
            c.Avanzar();
            return c;
        }

        public void StopAllCoroutines() { foreach (Coroutine c in Motor.corrutinas.Where(c => c.dueno == this)) c.terminada = true; }

        public void Invoke(string metodo, float tiempo) => Motor.invocaciones.Add(new Motor.Invocacion(this, metodo, Time.tiempo + tiempo, 0));
        public void InvokeRepeating(string metodo, float tiempo, float intervalo) => Motor.invocaciones.Add(new Motor.Invocacion(this, metodo, Time.tiempo + tiempo, intervalo));
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float segundos;
        public WaitForSeconds(float seconds) { segundos = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour dueno;
        readonly Stack<IEnumerator> pila = new Stack<IEnumerator>();
        object espera;
        double reanudar;
        internal int ultimoFrame = -1;
        internal bool terminada;

        internal Coroutine(MonoBehaviour dueno, IEnumerator rutina) { this.dueno = dueno; pila.Push(rutina); }

        internal bool Lista()
        {
            switch (espera)
            {
                case WaitForSeconds _: return Time.tiempo >= reanudar - 1e-6;
                case Coroutine c: return c.terminada;
                case AsyncOperation op: return op.Esperar();
                default: return true;
            }
        }

        /// <summary>Steps the routine to its next yield; a yielded IEnumerator runs nested.</summary>
        internal void Avanzar()
        {
            ultimoFrame = Time.frameCount;
            while (!terminada)
            {
                IEnumerator actual = pila.Peek();
                bool sigue;
                try { sigue = actual.MoveNext(); }
                catch (Exception e) { terminada = true; Motor.Error(e); return; }
                if (!sigue)
                {
                    pila.Pop();
                    if (pila.Count == 0) terminada = true;
                    continue;
                }
                if (actual.Current is IEnumerator anidada) { pila.Push(anidada); continue; }
                espera = actual.Current;
                if (espera is WaitForSeconds w) reanudar = Time.tiempo + w.segundos;
                return;
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> hijos = new List<Transform>();
        Transform padre;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => padre; set => SetParent(value); }
        public int childCount => hijos.Count;
        public Transform GetChild(int i) => hijos[i];
        public IEnumerator GetEnumerator() => hijos.ToList().GetEnumerator();

        public void SetParent(Transform nuevo) => SetParent(nuevo, true);
        public void SetParent(Transform nuevo, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            padre?.hijos.Remove(this);
            padre = nuevo;
            nuevo?.hijos.Add(this);
            // Only position and rotation are kept; localScale is left as it was, so the world
            // scale changes under a scaled parent, whereas Unity adjusts localScale too.
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        public Vector3 lossyScale => padre == null ? localScale : Vector3.Scale(padre.lossyScale, localScale);

        public Vector3 position
        {
            get => padre == null ? localPosition : padre.position + padre.rotation * Vector3.Scale(padre.lossyScale, localPosition);
            set
            {
                if (padre == null) { localPosition = value; return; }
                Vector3 local = Quaternion.Inverse(padre.rotation) * (value - padre.position), s = padre.lossyScale;
                localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => padre == null ? localRotation : padre.rotation * localRotation;
            set => localRotation = padre == null ? value : Quaternion.Inverse(padre.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 TransformDirection(Vector3 direccion) => rotation * direccion;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
