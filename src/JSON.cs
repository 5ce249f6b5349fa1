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

        // Only connection errors are caught; HTTP or parse failures fall through to the parsing
        // step.
        if (request.result == UnityWebRequest.Result.ConnectionError)
        {
            Debug.Log("Error de conexión");
        }
        else
        {
            Debug.Log("Datos obtenidos correctamente");
            var jsonData = JsonUtility.FromJson<MainMenuVideo.Data>(request.downloadHandler.text);
            // Data.Name must be a string list matching the JSON field name, because JsonUtility
            // matches fields by name.
            listaLinks = jsonData.Name;

            Debug.Log("Cantidad de enlaces: " + listaLinks.Count);
            foreach (string enlace in listaLinks)
            {
                Debug.Log("Enlace: " + enlace);
            }
        }
    }
}
