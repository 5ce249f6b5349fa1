// Stand-in for Unity (UnityEngine, UnityEngine.SceneManagement): time, input, logging, application,
// screen, cursor, PlayerPrefs, Resources and JsonUtility, as the scripts in src/ use them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double tiempo, tiempoReal;
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = Motor.PasoFijo;
        public static float time => (float)tiempo;
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }

        internal static void Reiniciar()
        {
            tiempo = tiempoReal = 0; deltaTime = 0; timeScale = 1f; timeSinceLevelLoad = 0; frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, LeftShift, RightShift, LeftControl, UpArrow, DownArrow, LeftArrow, RightArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    /// <summary>Reads the device that the host sets in Motor; "Jump" is the space bar.</summary>
    public static class Input
    {
        public static bool GetKey(KeyCode tecla) => Motor.Teclas.Contains(tecla);
        public static bool GetKeyDown(KeyCode tecla) => Motor.Teclas.Contains(tecla) && !Motor.teclasAntes.Contains(tecla);
        public static bool GetMouseButton(int boton) => Motor.BotonesMouse[boton];
        public static bool GetMouseButtonDown(int boton) => Motor.BotonesMouse[boton] && !Motor.botonesAntes[boton];
        public static float GetAxis(string eje) => Motor.Ejes.TryGetValue(eje, out float v) ? v : 0f;
        /// <summary>
        /// Only "Jump" answers here, as the space bar going down; Unity reads any button name from
        /// the Input Manager settings.
        /// </summary>
        public static bool GetButtonDown(string boton) => boton == "Jump" && GetKeyDown(KeyCode.Space);
        public static Vector3 mousePosition => Motor.PosicionMouse;
    }

    public static class Debug
    {
        public static void Log(object mensaje) => Motor.Registro.Add(mensaje?.ToString());
        public static void LogWarning(object mensaje) => Motor.Registro.Add("Warning: " + mensaje);
        public static void LogError(object mensaje) => Motor.Registro.Add("Error: " + mensaje);
        /// <summary>
        /// Draws nothing in this stub; Unity shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 inicio, Vector3 direccion, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Draws nothing in this stub; Unity draws the sphere in the Scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 centro, float radio) { }
    }

    public static class Application
    {
        public static string dataPath => Motor.CarpetaDatos;

        /// <summary>
        /// Records and prints the URL instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url)
        {
            Motor.UrlsAbiertas.Add(url);
            Console.WriteLine("[Application.OpenURL] " + url);
        }

        /// <summary>
        /// Only sets Motor.Salio and prints, where Unity would close a built player.
        /// </summary>
        public static void Quit()
        {
            Motor.Salio = true;
            Console.WriteLine("[Application.Quit]");
        }
    }

    public struct Resolution
    {
        public int width, height;
        public override string ToString() => width + " x " + height;
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen;
        public static Resolution currentResolution => new Resolution { width = width, height = height };

        public static void SetResolution(int ancho, int alto, bool pantallaCompleta)
        {
            width = ancho; height = alto; fullScreen = pantallaCompleta;
        }

        internal static void Reiniciar() => SetResolution(1920, 1080, true);
    }

    public static class QualitySettings
    {
        static int nivel;
        public static void SetQualityLevel(int index) => nivel = index;
        public static int GetQualityLevel() => nivel;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    /// <summary>Kept in Motor.ArchivoPrefs: read at first use, written on Save and when the host ends.</summary>
    public static class PlayerPrefs
    {
        // Each key keeps its type ("int", "float" or "string") and its value as invariant text.
        static Dictionary<string, string[]> valores;

        static Dictionary<string, string[]> Valores => valores ??= File.Exists(Motor.ArchivoPrefs)
            ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(Motor.ArchivoPrefs))
            : new Dictionary<string, string[]>();

        internal static void Recargar() => valores = null;

        static string Leer(string clave, string tipo) => Valores.TryGetValue(clave, out string[] v) && v[0] == tipo ? v[1] : null;

        public static int GetInt(string clave, int porDefecto = 0) => Leer(clave, "int") is string v ? int.Parse(v, CultureInfo.InvariantCulture) : porDefecto;
        public static float GetFloat(string clave, float porDefecto = 0f) => Leer(clave, "float") is string v ? float.Parse(v, CultureInfo.InvariantCulture) : porDefecto;
        public static string GetString(string clave, string porDefecto = "") => Leer(clave, "string") ?? porDefecto;
        public static void SetInt(string clave, int valor) => Valores[clave] = new[] { "int", valor.ToString(CultureInfo.InvariantCulture) };
        public static void SetFloat(string clave, float valor) => Valores[clave] = new[] { "float", valor.ToString("R", CultureInfo.InvariantCulture) };
        public static void SetString(string clave, string valor) => Valores[clave] = new[] { "string", valor };
        public static bool HasKey(string clave) => Valores.ContainsKey(clave);
        public static void DeleteAll() => Valores.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Motor.ArchivoPrefs));
            File.WriteAllText(Motor.ArchivoPrefs, JsonSerializer.Serialize(Valores));
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.* beside the build; only an AudioMixer is a resource here.</summary>
        static readonly Dictionary<string, Object> cargados = new Dictionary<string, Object>();
        internal static void Reiniciar() => cargados.Clear();

        /// <summary>
        /// Only an AudioMixer is built from a file, and any other type gives null, while Unity
        /// loads any asset type from a Resources folder.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (cargados.TryGetValue(path, out Object cargado)) return cargado as T;
            string carpeta = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string archivo = Directory.Exists(carpeta) ? Directory.GetFiles(carpeta, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (archivo == null || typeof(T) != typeof(Audio.AudioMixer)) return null;
            var parametros = File.ReadAllLines(archivo).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#"));
            return (T)(cargados[path] = new Audio.AudioMixer(parametros) { name = path });
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions opciones = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, opciones);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame every object of the scene goes and the host builds the new one.</summary>
        public static void LoadScene(string sceneName) => Motor.CargarEscena(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Motor.EscenaActiva };
    }
}
