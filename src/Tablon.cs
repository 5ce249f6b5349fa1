using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Board nailed over a door: once both nails are pulled it falls, the door loses lockTablon and
/// level 3 is saved.
/// </summary>
public class Tablon : MonoBehaviour
{
    public Rigidbody rigidbody3d;
    public PuertaObject puerta;
    public DataEscena dataEscena;

    readonly HashSet<int> clavosSacados = new HashSet<int>();

    public void clavoDone(int numeroClavo)
    {
        // Add is false for a nail already counted, so the board falls only once.
        if (clavosSacados.Add(numeroClavo) && clavosSacados.Count == 2)
        {
            rigidbody3d.isKinematic = false;
            puerta.lockTablon = false;
            dataEscena.Checkpoint3();
        }
    }
}
