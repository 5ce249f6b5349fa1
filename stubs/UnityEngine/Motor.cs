// Stand-in for Unity: the host's part, which has no Unity counterpart. The frame loop that advances
// simulated time, the device (keys, mouse, axes) set by the host, and the settings (data folder,
// PlayerPrefs file, web mapping, the scenes the host knows how to build).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Motor
    {
        public const float PasoFijo = 0.02f;
        /// <summary>Seconds of one frame before timeScale.</summary>
        public static float PasoFrame = 0.02f;

        // Device: held keys and mouse buttons, axes and the mouse position.
        public static readonly HashSet<KeyCode> Teclas = new HashSet<KeyCode>();
        public static readonly bool[] BotonesMouse = new bool[3];
        public static readonly Dictionary<string, float> Ejes = new Dictionary<string, float>();
        public static Vector3 PosicionMouse;
        internal static HashSet<KeyCode> teclasAntes = new HashSet<KeyCode>();
        internal static bool[] botonesAntes = new bool[3];

        // Settings.
        public static string CarpetaDatos = Environment.GetEnvironmentVariable("UNITY_DATOS") ?? Path.Combine(AppContext.BaseDirectory, "Datos");
        public static string ArchivoPrefs => Path.Combine(CarpetaDatos, "PlayerPrefs.json");
        /// <summary>Base on this machine for the remote hosts the scripts name (*.example); null: unreachable.</summary>
        public static string BaseWeb = Environment.GetEnvironmentVariable("UNITY_WEB_BASE");
        public static readonly Dictionary<string, Action> Escenas = new Dictionary<string, Action>();

        // What the host records.
        public static readonly List<string> UrlsAbiertas = new List<string>();
        public static readonly List<string> Registro = new List<string>();
        public static readonly List<Exception> Errores = new List<Exception>();
        public static bool Salio;
        public static string EscenaActiva = "MainMenu";

        static readonly List<GameObject> objetos = new List<GameObject>();
        static readonly List<Object> porDestruir = new List<Object>();
        internal static readonly List<(Object, double)> destruirLuego = new List<(Object, double)>();
        internal static readonly List<Coroutine> corrutinas = new List<Coroutine>();
        internal static readonly List<Invocacion> invocaciones = new List<Invocacion>();
        static string escenaPendiente;
        static float acumulado;
        static readonly Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();

        internal class Invocacion
        {
            internal readonly MonoBehaviour dueno; internal readonly string metodo; internal double cuando; internal readonly float intervalo;
            internal Invocacion(MonoBehaviour dueno, string metodo, double cuando, float intervalo) { this.dueno = dueno; this.metodo = metodo; this.cuando = cuando; this.intervalo = intervalo; }
        }

        /// <summary>Empties the scene, time, device, records and PlayerPrefs, with the data folder given.</summary>
        public static void Reiniciar(string carpetaDatos = null)
        {
            if (carpetaDatos != null) CarpetaDatos = carpetaDatos;
            objetos.Clear(); porDestruir.Clear(); destruirLuego.Clear(); corrutinas.Clear(); invocaciones.Clear(); Escenas.Clear();
            Teclas.Clear(); teclasAntes.Clear(); Ejes.Clear(); Array.Clear(BotonesMouse); Array.Clear(botonesAntes);
            UrlsAbiertas.Clear(); Registro.Clear(); Errores.Clear();
            Salio = false; escenaPendiente = null; acumulado = 0; EscenaActiva = "MainMenu"; PosicionMouse = Vector3.zero;
            Time.Reiniciar(); PlayerPrefs.Recargar(); Resources.Reiniciar(); Physics.Reiniciar(); Random.InitState(0);
            Screen.Reiniciar(); Cursor.lockState = CursorLockMode.None; Cursor.visible = true;
        }

        /// <summary>Writes PlayerPrefs, as Unity does when the player ends.</summary>
        public static void Terminar() => PlayerPrefs.Save();

        /// <summary>A GameObject kept out of the scene, as a prefab asset is: no calls, no physics.</summary>
        public static GameObject Prefab(string nombre) => new GameObject(nombre) { esPrefab = true };

        /// <summary>Sets a field, private ones too, as the scene's data sets a [SerializeField].</summary>
        public static void Asignar(object objeto, string campo, object valor) =>
            objeto.GetType().GetField(campo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(objeto, valor);

        public static void Correr(float segundos)
        {
            double fin = Time.tiempoReal + segundos - 1e-6;
            while (Time.tiempoReal < fin) Frame();
        }

        /// <summary>One frame with the key held, then released.</summary>
        public static void Pulsar(KeyCode tecla)
        {
            Teclas.Add(tecla); Frame(); Teclas.Remove(tecla); teclasAntes.Remove(tecla);
        }

        /// <summary>A click as a hand makes it: the button held for a tenth of a second, then released.</summary>
        public static void Clic(int boton = 0, float segundos = 0.1f)
        {
            BotonesMouse[boton] = true; Correr(segundos); BotonesMouse[boton] = botonesAntes[boton] = false;
        }

        /// <summary>A click on a UI button: only an interactable button that is shown reacts; says whether it did.</summary>
        public static bool Clic(UI.Button boton)
        {
            if (!boton.interactable || !boton.gameObject.activeInHierarchy) return false;
            boton.onClick.Invoke();
            return true;
        }

        public static void Frame()
        {
            Time.frameCount++;
            // Each frame advances a fixed PasoFrame of simulated time rather than measured
            // wall-clock time, so runs repeat exactly, unlike Unity, where deltaTime varies from
            // frame to frame.
            Time.tiempoReal += PasoFrame;
            float paso = PasoFrame * Time.timeScale;
            Iniciar();
            acumulado += paso;
            while (acumulado >= PasoFijo - 1e-6f)
            {
                acumulado -= PasoFijo;
                Time.deltaTime = PasoFijo;
                foreach (MonoBehaviour mb in Comportamientos().Where(m => m.iniciado)) Llamar(mb, "FixedUpdate");
                Physics.Paso(PasoFijo);
            }
            Time.deltaTime = paso;
            Time.tiempo += paso;
            Time.timeSinceLevelLoad += paso;
            Iniciar();
            foreach (MonoBehaviour mb in Comportamientos().Where(m => m.iniciado)) Llamar(mb, "Update");
            foreach (Invocacion i in invocaciones.ToList())
            {
                if (i.dueno == null) { invocaciones.Remove(i); continue; }
                if (Time.tiempo < i.cuando - 1e-6 || !i.dueno.gameObject.activeInHierarchy) continue;
                if (i.intervalo > 0) i.cuando += i.intervalo; else invocaciones.Remove(i);
                Llamar(i.dueno, i.metodo);
            }
            foreach (Coroutine c in corrutinas.ToList())
            {
                if (!c.terminada && (c.dueno == null || !c.dueno.gameObject.activeInHierarchy)) c.terminada = true;
                if (!c.terminada && c.ultimoFrame != Time.frameCount && c.Lista()) c.Avanzar();
            }
            corrutinas.RemoveAll(c => c.terminada);
            foreach (GameObject g in Objetos().Where(g => g.activeInHierarchy).ToList())
                foreach (IConTiempo parte in g.componentes.OfType<IConTiempo>().ToList())
                    if (!((Component)parte).destruido && (!(parte is Behaviour b) || b.enabled)) parte.Avanzar(paso);
            FinDeFrame();
            teclasAntes = new HashSet<KeyCode>(Teclas);
            botonesAntes = (bool[])BotonesMouse.Clone();
        }

        static void FinDeFrame()
        {
            porDestruir.AddRange(destruirLuego.Where(d => Time.tiempo >= d.Item2 - 1e-6).Select(d => d.Item1));
            destruirLuego.RemoveAll(d => Time.tiempo >= d.Item2 - 1e-6);
            while (porDestruir.Count > 0)
            {
                Object o = porDestruir[0];
                porDestruir.RemoveAt(0);
                if (o.destruido) continue;
                if (o is GameObject g) DestruirObjeto(g);
                else if (o is Component c) DestruirComponente(c);
                else o.destruido = true;
            }
            if (escenaPendiente == null) return;
            string escena = escenaPendiente;
            escenaPendiente = null;
            foreach (GameObject g in Objetos().Where(g => g.EnEscena && g.transform.parent == null).ToList()) DestruirObjeto(g);
            // Every coroutine and pending Invoke is dropped on a scene change, even those owned by
            // objects that survive it, unlike Unity, where an object kept across loads keeps
            // running its coroutines.
            corrutinas.Clear(); invocaciones.Clear();
            EscenaActiva = escena;
            Time.timeSinceLevelLoad = 0;
            // A scene name with no builder still becomes the active scene, left empty, unlike
            // Unity, which logs an error and loads nothing.
            if (Escenas.TryGetValue(escena, out Action construir)) construir();
        }

        static void DestruirObjeto(GameObject g)
        {
            foreach (Transform hijo in g.transform.hijos.ToList()) DestruirObjeto(hijo.gameObject);
            foreach (Component c in g.componentes.ToList()) DestruirComponente(c);
            g.destruido = true;
            g.transform.parent?.hijos.Remove(g.transform);
            objetos.Remove(g);
        }

        static void DestruirComponente(Component c)
        {
            if (c.destruido) return;
            if (c is MonoBehaviour mb && mb.despierto) Llamar(mb, "OnDestroy");
            c.destruido = true;
            if (!(c is Transform)) c.gameObject.componentes.Remove(c);
        }

        internal static void DestruirAlFinal(Object o) => porDestruir.Add(o);
        internal static void CargarEscena(string nombre) => escenaPendiente = nombre;
        internal static void Registrar(GameObject g) => objetos.Add(g);
        internal static IEnumerable<GameObject> Objetos() => objetos.Where(g => !g.destruido).ToList();

        internal static IEnumerable<GameObject> Jerarquia(GameObject g)
        {
            yield return g;
            foreach (Transform hijo in g.transform.hijos.ToList())
                foreach (GameObject h in Jerarquia(hijo.gameObject)) yield return h;
        }

        static List<MonoBehaviour> Comportamientos() =>
            Objetos().Where(g => g.activeInHierarchy).SelectMany(g => g.componentes.OfType<MonoBehaviour>()).Where(m => m.enabled && !m.destruido).ToList();

        /// <summary>Awake (and OnEnable) for the behaviours of an active object, as it is added or activated.</summary>
        internal static void Despertar(GameObject g)
        {
            foreach (GameObject h in Jerarquia(g).Where(h => h.activeInHierarchy).ToList())
                foreach (MonoBehaviour mb in h.componentes.OfType<MonoBehaviour>().ToList())
                {
                    if (!mb.despierto) { mb.despierto = true; Llamar(mb, "Awake"); }
                    if (mb.enabled && !mb.destruido) Llamar(mb, "OnEnable");
                }
        }

        internal static void Desactivado(GameObject g)
        {
            foreach (Coroutine c in corrutinas.Where(c => c.dueno != null && c.dueno.gameObject == g)) c.terminada = true;
            foreach (MonoBehaviour mb in g.componentes.OfType<MonoBehaviour>().Where(m => m.despierto && m.enabled).ToList()) Llamar(mb, "OnDisable");
        }

        /// <summary>Awake for objects built since the last frame, then Start for behaviours not yet started.</summary>
        static void Iniciar()
        {
            foreach (MonoBehaviour mb in Objetos().Where(g => g.activeInHierarchy).SelectMany(g => g.componentes.OfType<MonoBehaviour>()).Where(m => !m.despierto).ToList())
            {
                mb.despierto = true;
                Llamar(mb, "Awake");
                if (mb.enabled && !mb.destruido) Llamar(mb, "OnEnable");
            }
            foreach (MonoBehaviour mb in Comportamientos().Where(m => !m.iniciado))
            {
                mb.iniciado = true;
                if (Llamar(mb, "Start") is IEnumerator rutina) mb.StartCoroutine(rutina);
            }
        }

        /// <summary>Calls a message method by name, private ones too, as Unity does; errors are logged and the frame goes on.</summary>
        internal static object Llamar(MonoBehaviour mb, string nombre, params object[] argumentos)
        {
            MethodInfo metodo = Metodo(mb.GetType(), nombre, argumentos.Length);
            if (metodo == null) return null;
            try { return metodo.Invoke(mb, argumentos); }
            catch (TargetInvocationException e) { Error(e.InnerException); return null; }
        }

        static MethodInfo Metodo(Type tipo, string nombre, int parametros)
        {
            if (metodos.TryGetValue((tipo, nombre), out MethodInfo m) && (m == null || m.GetParameters().Length == parametros)) return m;
            m = null;
            for (Type t = tipo; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == nombre && x.GetParameters().Length == parametros);
            return metodos[(tipo, nombre)] = m;
        }

        /// <summary>SendMessage: every enabled behaviour of the object that has the method.</summary>
        internal static void Mensaje(GameObject g, string nombre, params object[] argumentos)
        {
            if (!g.activeInHierarchy) return;
            // A message that no behaviour receives is silently ignored here, unlike Unity, whose
            // default SendMessage logs an error when there is no receiver.
            foreach (MonoBehaviour mb in g.componentes.OfType<MonoBehaviour>().Where(m => m.enabled && !m.destruido).ToList())
                Llamar(mb, nombre, argumentos);
        }

        internal static void Error(Exception e)
        {
            Errores.Add(e);
            Console.Error.WriteLine(e);
        }
    }

    /// <summary>A part that runs with the frames' time (director, video, agent, animator).</summary>
    internal interface IConTiempo
    {
        void Avanzar(float dt);
    }
}
