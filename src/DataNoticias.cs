/// <summary>
/// The news JSON as JsonUtility reads it: the top seven names and times, the news and the links.
/// </summary>
[System.Serializable]
public class DataNoticias
{
    public string Top1, Top2, Top3, Top4, Top5, Top6, Top7;
    public string TiempoTop1, TiempoTop2, TiempoTop3, TiempoTop4, TiempoTop5, TiempoTop6, TiempoTop7;
    public string Titulo;
    public string Descripcion;
    public string Discord;
    public string ImageURL;
}
