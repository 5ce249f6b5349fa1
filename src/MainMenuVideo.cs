using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Video;

/// <summary>
/// Plays the menu background from a downloaded URL list, drawing each clip at random without
/// repeats until all have played.
/// </summary>
public class MainMenuVideo : MonoBehaviour
{
    public List<string> videoClips = new List<string>(); // Lista de videos local
    [SerializeField] private List<int> availableIndices = new List<int>(); // Índices disponibles para reproducir
    private List<int> playedIndices = new List<int>(); // Índices ya reproducidos

    /// <summary>
    /// Enter the url for the JSON file
    /// </summary>
    [SerializeField] private string jsonURL = "https://contenido.example/videos.json";
    /// <summary>
    /// Shape JsonUtility expects: a root object whose "Name" field is an array of video URLs.
    /// </summary>
    [System.Serializable]
    public struct Data
    {
        public List<string> Name;
    }

    private VideoPlayer videoPlayer;
    public int videoIndex;

    /// <summary>
    /// The coroutine yields at the request before using videoPlayer, so fetching it after the
    /// StartCoroutine call is in time.
    /// </summary>
    void Start()
    {
        StartCoroutine(GetData(jsonURL));

        videoPlayer = GetComponent<VideoPlayer>();
        videoPlayer.enabled = true;
    }

    private IEnumerator GetData(string url)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.SendWebRequest();

        // Connection and HTTP errors are filtered; only a successful answer goes on to JSON
        // parsing.
        if (request.result != UnityWebRequest.Result.Success)
        {
            Debug.Log("Error de conexión");
        }
        else
        {
            Debug.Log("Datos obtenidos correctamente");
            Data data = JsonUtility.FromJson<Data>(request.downloadHandler.text);

            // Assign the video URLs from the JSON file
            videoClips = data.Name;

            // Inicializar índices disponibles
            availableIndices.AddRange(Enumerable.Range(0, videoClips.Count));
            Debug.Log("Cantidad de enlaces: " + videoClips.Count);

            // Play a random video from the list
            PlayRandomVideo();
        }

        request.Dispose();
    }

    /// <summary>
    /// Keeps every index in exactly one of availableIndices or playedIndices so a full cycle plays
    /// each clip once.
    /// </summary>
    private void PlayRandomVideo()
    {
        if (videoClips.Count == 0)
        {
            Debug.LogWarning("No hay clips de video disponibles.");
            return;
        }

        // Si no quedan videos disponibles, reiniciar la lista
        if (availableIndices.Count == 0)
        {
            // Once all have played, every index returns to the pool; with 3 clips, the fourth draw
            // starts a new cycle.
            availableIndices.AddRange(playedIndices);
            playedIndices.Clear();
        }

        // Selecciona un índice aleatorio de los disponibles
        int randomIndex = availableIndices[Random.Range(0, availableIndices.Count)];
        string randomVideoUrl = videoClips[randomIndex];

        // Reproduce el video seleccionado
        videoPlayer.url = randomVideoUrl;
        videoPlayer.Play();

        // Marca el índice como reproducido
        playedIndices.Add(randomIndex);
        // Removes by value, which is the same entry just drawn since indices in the pool are
        // unique.
        availableIndices.Remove(randomIndex);

        // Suscribe para manejar el final del video
        videoPlayer.loopPointReached += OnVideoEnd;
    }

    /// <summary>
    /// Unsubscribing before replaying keeps exactly one handler, since PlayRandomVideo subscribes
    /// again each time.
    /// </summary>
    private void OnVideoEnd(VideoPlayer vp)
    {
        // Desuscribir el evento para evitar múltiples registros
        videoPlayer.loopPointReached -= OnVideoEnd;

        // Llama de nuevo a PlayRandomVideo para reproducir un nuevo video
        PlayRandomVideo();
    }
}
