/*
 * Holds a note's text and a flag; it has no behaviour of its own.
 */
using UnityEngine;

public class NotaObject : MonoBehaviour
{
    public string texto;
    public bool isDonRamon;
}
