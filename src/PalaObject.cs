using System.IO;
using UnityEngine;

/// <summary>
/// Shovel that can be taken once the mole money reaches 777; taking it leaves monika.chr in the
/// data folder.
/// </summary>
public class PalaObject : MonoBehaviour
{
    public bool agarrable;
    public HudPuzzleTOPO hudPuzzleTOPO;

    void Update()
    {
        if (hudPuzzleTOPO.plata >= 777)
        {
            agarrable = true;
        }
    }

    /// <summary>
    /// MonikaGameOver and DokiDokiDialog only check that the file exists, not what it holds.
    /// </summary>
    public void CrearArchivoMonika()
    {
        File.WriteAllText(Application.dataPath + "/monika.chr", "monika");
        Destroy(gameObject);
    }
}
