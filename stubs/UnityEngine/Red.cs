// Stand-in for Unity (UnityEngine.Networking): a real GET through HttpClient, file:// read from disk.
// The remote hosts the scripts name (*.example) go to Motor.BaseWeb, a base on this machine set by
// the environment variable UNITY_WEB_BASE; without it they fail as a connection error would.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal Task tarea;
        public bool isDone => tarea == null || tarea.IsCompleted;

        /// <summary>The host lets the network answer within the frame, so simulated time does not race it.</summary>
        internal bool Esperar()
        {
            tarea?.Wait(TimeSpan.FromSeconds(30));
            return isDone;
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture => data == null ? null : new Texture2D { datos = data };
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient cliente = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(20) };

        public string url { get; }
        public DownloadHandler downloadHandler { get; internal set; } = new DownloadHandler();
        public Result result { get; private set; } = Result.InProgress;

        public UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string url) => new UnityWebRequest(url);

        public UnityWebRequestAsyncOperation SendWebRequest() => new UnityWebRequestAsyncOperation { tarea = Task.Run(Pedir) };

        async Task Pedir()
        {
            try
            {
                var destino = new Uri(Direccion(url));
                if (destino.IsFile)
                {
                    downloadHandler.data = File.ReadAllBytes(destino.LocalPath);
                    result = Result.Success;
                    return;
                }
                using HttpResponseMessage respuesta = await cliente.GetAsync(destino);
                downloadHandler.data = await respuesta.Content.ReadAsByteArrayAsync();
                result = respuesta.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
            }
            catch (Exception e) when (e is HttpRequestException || e is IOException || e is TaskCanceledException || e is UriFormatException)
            {
                result = Result.ConnectionError;
            }
        }

        /// <summary>Maps a remote *.example address onto Motor.BaseWeb; others go as they are.</summary>
        static string Direccion(string url)
        {
            var uri = new Uri(url);
            if (!uri.Host.EndsWith(".example")) return url;
            if (string.IsNullOrEmpty(Motor.BaseWeb)) throw new HttpRequestException("unreachable host " + uri.Host);
            return Motor.BaseWeb.TrimEnd('/') + uri.AbsolutePath;
        }

        public void Dispose() { }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string url) => new UnityWebRequest(url) { downloadHandler = new DownloadHandlerTexture() };
    }
}
