// Stand-in for Unity (UnityEngine, .Playables, .Video, .AI, .Audio): assets and the components the
// scripts use, in the plainest form: animator, audio, camera, renderers, director, video, agent, mixer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { public float length; }
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { public byte[] datos; }
    public class RuntimeAnimatorController : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    /// <summary>Keeps the state last played, its time, parameters and speed. A clip's animation event
    /// (the scene's data: a state, a time in seconds, a method) is sent to the object when its time passes.</summary>
    public class Animator : Behaviour, IConTiempo
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        public string estado;
        public float tiempoEstado;
        readonly Dictionary<string, object> parametros = new Dictionary<string, object>();
        readonly List<(string estado, float tiempo, string metodo)> eventos = new List<(string, float, string)>();
        float anterior;

        public void AgregarEvento(string estado, float tiempo, string metodo) => eventos.Add((estado, tiempo, metodo));

        /// <summary>A clip lasts until its last event, or one second.</summary>
        float Duracion(string s) => eventos.Where(e => e.estado == s).Select(e => e.tiempo).DefaultIfEmpty(1f).Max();

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        /// <summary>Without a normalized time, playing the current state again goes on where it is.</summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (estado == stateName) return;
                normalizedTime = 0;
            }
            estado = stateName;
            tiempoEstado = normalizedTime * Duracion(stateName);
            anterior = tiempoEstado - 1e-4f;
        }

        public void SetBool(string nombre, bool valor) => parametros[nombre] = valor;
        public bool GetBool(string nombre) => parametros.TryGetValue(nombre, out object v) && (bool)v;
        public void SetInteger(string nombre, int valor) => parametros[nombre] = valor;
        public int GetInteger(string nombre) => parametros.TryGetValue(nombre, out object v) ? (int)v : 0;

        void IConTiempo.Avanzar(float dt)
        {
            if (estado == null) return;
            tiempoEstado += dt * speed;
            foreach (var e in eventos.Where(e => e.estado == estado && e.tiempo > anterior && e.tiempo <= tiempoEstado).ToList())
                gameObject.SendMessage(e.metodo);
            anterior = tiempoEstado;
        }
    }

    /// <summary>Keeps its clip, volume, whether it plays, and every one-shot played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> disparos = new List<AudioClip>();

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => disparos.Add(clip);
    }

    public class Camera : Behaviour
    {
        /// <summary>A plain projection: the screen's centre lies on the camera's axis, z units ahead, 100 pixels a unit.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation *
            new Vector3((p.x - Screen.width / 2f) / 100f, (p.y - Screen.height / 2f) / 100f, p.z);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SpriteRenderer : Renderer { public Sprite sprite; }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    /// <summary>Play runs its time with the frames; at its duration, or on Stop, it stops and raises stopped.</summary>
    public class PlayableDirector : Behaviour, IConTiempo
    {
        public double time;
        public double duration = 1;
        public PlayState state { get; private set; }
        public event Action<PlayableDirector> stopped;

        public void Play() => state = PlayState.Playing;
        public void Evaluate() { }

        public void Stop()
        {
            bool sonaba = state == PlayState.Playing;
            state = PlayState.Paused;
            time = 0;
            if (sonaba) stopped?.Invoke(this);
        }

        void IConTiempo.Avanzar(float dt)
        {
            if (state != PlayState.Playing) return;
            time += dt;
            if (time >= duration - 1e-6) Stop();
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { public double length; }

    /// <summary>Play runs its time; at the clip's length it raises loopPointReached. A URL's length is
    /// set by the host, since no video is decoded here.</summary>
    public class VideoPlayer : Behaviour, IConTiempo
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public VideoClip clip;
        public double time;
        double duracionUrl;
        string direccion;

        public string url { get => direccion; set { direccion = value; time = 0; } }
        public double length { get => clip != null ? clip.length : duracionUrl; set => duracionUrl = value; }
        public bool isPlaying { get; private set; }

        public void Play() { if (enabled) isPlaying = true; }
        public void Stop() { isPlaying = false; time = 0; }

        void IConTiempo.Avanzar(float dt)
        {
            if (!isPlaying || length <= 0) return;
            time += dt;
            if (time < length - 1e-6) return;
            time = 0;
            isPlaying = false;
            loopPointReached?.Invoke(this);
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves straight toward its destination at speed; remainingDistance is what is left.</summary>
    public class NavMeshAgent : Behaviour, IConTiempo
    {
        public float speed = 3.5f, angularSpeed = 120f;
        public bool isOnOffMeshLink;
        Vector3? destino;

        public Vector3 destination { get => destino ?? transform.position; set => SetDestination(value); }
        public float remainingDistance => Vector3.Distance(transform.position, destination);

        public bool SetDestination(Vector3 punto)
        {
            destino = punto;
            return true;
        }

        void IConTiempo.Avanzar(float dt)
        {
            if (destino != null) transform.position = Vector3.MoveTowards(transform.position, destino.Value, speed * dt);
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Loaded from Resources: the exposed parameters named in its file; SetFloat sets those.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parametros;
        internal AudioMixer(IEnumerable<string> expuestos) { parametros = expuestos.ToDictionary(p => p, p => 0f); }

        public bool SetFloat(string nombre, float valor)
        {
            if (!parametros.ContainsKey(nombre)) return false;
            parametros[nombre] = valor;
            return true;
        }

        public bool GetFloat(string nombre, out float valor) => parametros.TryGetValue(nombre, out valor);
    }
}
