/*
 * Forwards Termino calls to DokiDokiDialog.Salteable, which lets Space advance the current line.
 */
using UnityEngine;

public class DialogAnimEvent : MonoBehaviour
{
    public DokiDokiDialog doki;

    public void Termino()
    {
        doki.Salteable();
    }
}
