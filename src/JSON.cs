/*
 * Downloads a JSON document once at Start, parses it with JsonUtility into MainMenuVideo.Data, and
 * keeps its Name list of links in listaLinks, logging each entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class JSON : MonoBehaviour
{
    [SerializeField]
    private string jsonURL = "https://downloads.example/links.json";
    public List<string> listaLinks = new List<string>();

    void Start()
    {
        StartCoroutine(GetData(jsonURL));
    }

    System.Collections.IEnumerator GetData(string url)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.SendWebRequest();

        // Connection and HTTP errors are caught; only a successful answer goes on to the parsing
        // step.
        if (request.result != UnityWebRequest.Result.Success)
        {
            Debug.Log("Error de conexión");
        }
        else
        {
            Debug.Log("Datos obtenidos correctamente");
            var jsonData = JsonUtility.FromJson<MainMenuVideo.Data>(request.downloadHandler.text);
            // listaLinks is replaced by the parsed list, not appended to; after a failed request
            // it keeps its earlier contents.
            listaLinks = jsonData.Name;

            Debug.Log("Cantidad de enlaces: " + listaLinks.Count);
            foreach (string enlace in listaLinks)
            {
                Debug.Log("Enlace: " + enlace);
            }
        }

        // Dispose runs after both branches and releases the request's native resources.
        request.Dispose();
    }
}
