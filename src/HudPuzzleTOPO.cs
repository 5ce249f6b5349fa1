/*
 * Runs the mole-whacking puzzle's timer, money and difficulty. Each frame the timer drains at
 * velocidad per second and is capped at 30, while plata picks the drain speed, the spawners' wait
 * bounds and the seconds a hammer hit adds. When the timer falls below -1.5 while pantallaTopo is
 * active, control returns to the player, the zombie is activated and chases, and the puzzle camera
 * is destroyed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HudPuzzleTOPO : MonoBehaviour
{
    public float timer = 0;
    public float plata;

    [SerializeField] public Slider timerSlider;
    [SerializeField] public TextMeshProUGUI plataText;

    public float velocidad;

    public InstanciadorConRetrasoAleatorio[] topoSpawn;

    public GrannyAI zombieAI;

    public GameObject pantallaTopo;

    public CharacterController characterController;
    public SC_FPSController fpsController;
    public GameObject camaraPuzzle;

    public GameObject zombieObj;
    public HammerCursor hammer;

    void Update()
    {
        if (plata < 50)
        {
            velocidad = 1;
        }

        timerSlider.value = timer;
        plataText.text = "$" + plata.ToString();

        if (timer < -1.5f && pantallaTopo.activeSelf)
        {
            characterController.enabled = true;
            fpsController.quieto = false;
            fpsController.canMove = true;
            zombieObj.SetActive(true);
            zombieAI.PersonajeSeguir();
            Destroy(camaraPuzzle);

            
        }

        // Example at velocidad 3 from a full 30: zero after 10 s, and failure once below -1.5,
        // after about 10.5 s.
        timer -= Time.deltaTime * velocidad;

        if (timer > 30)
        {
            timer = 30;
        }

        // The exact checks rely on plata moving in steps of 10, as HammerCursor adds; between
        // tiers velocidad keeps its last value, e.g. 3 from 50 up to 190.
        if (plata == 50)
        {
            velocidad = 3;
            foreach (InstanciadorConRetrasoAleatorio TOPO in topoSpawn)
            {
                TOPO.tiempoDeEsperaMax = 25;
            }
        }

        if (plata == 200)
        {
            foreach (InstanciadorConRetrasoAleatorio TOPO in topoSpawn)
            {
                TOPO.tiempoDeEsperaMax =10;
            }
            
            velocidad = 5;
        }

        if (plata <= 300)
        {
            hammer.valorTimer = 12;
        }

        if (plata > 300)
        {
            hammer.valorTimer = 10;
            foreach (InstanciadorConRetrasoAleatorio TOPO in topoSpawn)
            {
                TOPO.tiempoDeEsperaMin = 0;
                TOPO.tiempoDeEsperaMax = 5;
            }
        }

        // Above 600 the previous block also ran this frame, so the minimum stays 0 while the
        // maximum drops to 1 and valorTimer ends at 9.
        if (plata > 600)
        {
            hammer.valorTimer = 9;
            foreach (InstanciadorConRetrasoAleatorio TOPO in topoSpawn)
            {
                TOPO.tiempoDeEsperaMax = 1;
            }
        }
    }

    public void destruirTodosLosTopos()
    {
        // Encuentra todos los GameObjects con la etiqueta "Topo" y los destruye
        GameObject[] topos = GameObject.FindGameObjectsWithTag("Topo");
        foreach (GameObject topo in topos)
        {
            Destroy(topo);
        }
    }
}
