/*
 * Downloads a news JSON at Start and fills the menu's news title and description, a seven-entry
 * leaderboard of names and times, and the Discord link. A second request then loads the news image
 * into the RawImage. A failed request only logs a message and leaves every field as it was.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Noticias : MonoBehaviour
{
   [SerializeField] private TextMeshProUGUI uiTituloText;
   [SerializeField] private TextMeshProUGUI uiDescripcionText;
   [SerializeField] private RawImage uiRawImage;
   [SerializeField] private DataMenu menuData;

   /// <summary>
   /// Enter the url for the JSON file
   /// </summary>
   private string jsonURL = "https://contenido.example/noticias.json";
   /// <summary>
   /// Set from the JSON's Discord field and opened by MenuBotones.IrADiscord; it keeps its previous
   /// value until a download succeeds.
   /// </summary>
   public string discordString;

   /// <summary>
   /// Both arrays need at least seven entries, because indices 0 to 6 are written from Top1..Top7
   /// and TiempoTop1..TiempoTop7.
   /// </summary>
   public TextMeshProUGUI[] username;
   public TextMeshProUGUI[] tiempo;

    // Start is called before the first frame update
    void Start()
    {
       StartCoroutine(GetData(jsonURL)); 
    }

   /// <summary>
   /// Connection and HTTP errors are skipped; only a successful answer is parsed.
   /// </summary>
   private IEnumerator GetData(string url)
   {
      UnityWebRequest request = UnityWebRequest.Get(url);
      yield return request.SendWebRequest();

         if (request.result != UnityWebRequest.Result.Success)
         {
            Debug.Log("Error de conexión");
         }
         else
         {
            Debug.Log("NOTICIAS OBTENIDAS");
            DataNoticias data = JsonUtility.FromJson<DataNoticias>(
               request.downloadHandler.text
            );

            username[0].text = data.Top1;
            username[1].text = data.Top2;
            username[2].text = data.Top3;
            username[3].text = data.Top4;
            username[4].text = data.Top5;
            username[5].text = data.Top6;
            username[6].text = data.Top7;

            tiempo[0].text = data.TiempoTop1;
            tiempo[1].text = data.TiempoTop2;
            tiempo[2].text = data.TiempoTop3;
            tiempo[3].text = data.TiempoTop4;
            tiempo[4].text = data.TiempoTop5;
            tiempo[5].text = data.TiempoTop6;
            tiempo[6].text = data.TiempoTop7;

            uiTituloText.text = data.Titulo;
            // The title is also copied into menuData, so it is available outside this component.
            menuData.tituloNoticias = data.Titulo;
            uiDescripcionText.text = data.Descripcion;
            discordString = data.Discord;

            // The image is requested only after the text fields are set, so a failed image
            // download leaves the news text in place.
            StartCoroutine(GetImage(data.ImageURL));
         }

      // The request is disposed in both branches once its response has been handled.
      request.Dispose();
   }

   private IEnumerator GetImage(string url)
   {
      UnityWebRequest request = UnityWebRequestTexture.GetTexture(url);
      yield return request.SendWebRequest();

         if (request.result != UnityWebRequest.Result.Success)
         {
            Debug.Log("Error de conexión");
         }
         else
         {
            // The cast holds because UnityWebRequestTexture.GetTexture creates the request with a
            // DownloadHandlerTexture.
            uiRawImage.texture = ((DownloadHandlerTexture)request.downloadHandler).texture;
         }

      request.Dispose();
   }
}
