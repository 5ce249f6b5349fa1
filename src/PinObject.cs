using UnityEngine;
using TMPro;

/// <summary>
/// Keypad: while the player is seated (Can) the number keys type up to five digits; Fernan's code
/// opens the door and saves level 2, a wrong one clears.
/// </summary>
public class PinObject : MonoBehaviour
{
    public bool Can;
    public TMP_Text realtextField;
    public string textField = "";
    public string numeroVerificar = "";
    public FernanObject fernan;
    public DataEscena dataEscena;
    public Animator puerta;

    bool abierta;

    static readonly KeyCode[] teclas =
    {
        KeyCode.Alpha0, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4,
        KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9
    };

    void Update()
    {
        if (!Can || abierta)
        {
            return;
        }

        for (int i = 0; i < teclas.Length; i++)
        {
            if (Input.GetKeyDown(teclas[i]) && textField.Length < 5)
            {
                textField += i;
                realtextField.text = textField;
            }
        }

        if (textField.Length == 5)
        {
            // Read here and not in Start, so FernanObject has already drawn its digits.
            if (numeroVerificar == "")
            {
                for (int i = 0; i < 5; i++)
                {
                    numeroVerificar += fernan.Numeros[i];
                }
            }

            if (textField == numeroVerificar)
            {
                abrirPuerta();
                dataEscena.Checkpoint2();
            }
            else
            {
                textField = "";
                realtextField.text = textField;
            }
        }
    }

    /// <summary>
    /// Also called by DataEscena when a saved game restores level 2; the keypad stops checking
    /// afterwards.
    /// </summary>
    public void abrirPuerta()
    {
        puerta.Play("puerta_abierta");
        abierta = true;
    }
}
