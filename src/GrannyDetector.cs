/*
 * Decides when the granny starts chasing the player, using distance, walking, and whether the
 * player is in the room watched by sala. Walking within rangoDePersecucion builds tiempoDelay.
 * Once it passes a random delayDeteccion while sala.EnSala, or at once inside rangoPeligroso, it
 * calls GrannyAI.PersonajeSeguir, may raise the agent's speed once, and draws a new delay.
 * Hardcore values from PlayerPrefs replace the delay bounds, the range and the speed factor.
 */
using UnityEngine;
using UnityEngine.AI;

public class GrannyDetector : MonoBehaviour
{
    public float rangoActual;
    public float rangoDePersecucion;
    public float rangoDePersecucionHardcore;

    public float tiempoDelay;
    public bool persecucion;

    public SC_FPSController fps;
    public Transform jugador;
    public Transform granny;

    public bool Camina;
    public GrannyAI grannyCode;

    public GrannyTeEscucha sala;

    //AL EMPEZAR
    public float delayDeteccion = 2.5f;

    //constantemente
    public float delayDeteccionMin;
    public float delayDeteccionMax;

    public float delayDeteccionMinHardcore;
    public float delayDeteccionMaxHardcore;

    public float rangoPeligroso;

    public bool noPersecutaIdle;

    public NavMeshAgent navmesh;
    public float varianteVelocidad = 1f;
    /// <summary>
    /// Stays 0 unless the hardcore value is above 0, and cambiaVelocidad does nothing at 0.
    /// </summary>
    float velocidadCambiante;
    bool velocidadCambiada;
    public float velocidadCambianteHardcore;

    void Start()
    {
        // Drawn before the hardcore bounds replace delayDeteccionMin and delayDeteccionMax, so the
        // first delay uses the normal range and only later draws use the hardcore one.
        delayDeteccion = Random.Range(delayDeteccionMin, delayDeteccionMax);

        // Example: speed 3.5 with varianteVelocidad 1.2 becomes 4.2.
        navmesh.speed = navmesh.speed * varianteVelocidad;

        if (PlayerPrefs.GetInt("hardcore", 0) == 1)
        {
            if (delayDeteccionMinHardcore > 0)
                delayDeteccionMin = delayDeteccionMinHardcore;

            if (delayDeteccionMaxHardcore > 0)
                delayDeteccionMax = delayDeteccionMaxHardcore;

            if(rangoDePersecucionHardcore>0)
                rangoDePersecucion = rangoDePersecucionHardcore;

            if (velocidadCambianteHardcore > 0)
                velocidadCambiante = velocidadCambianteHardcore;
        }

    }

    void Update()
    {
        if (fps.Caminando)
        {
            Camina = true;
        }
        else
        {
            Camina = false;
        }

        //detecta persecucion
        rangoActual = Vector3.Distance(granny.position, jugador.position); //asignar centro a granny y patas al jugador

        if (rangoActual < rangoDePersecucion && fps.Caminando)
        {
            // Walking within range builds tiempoDelay; otherwise it decays at 0.8 of real time and
            // the chase flag drops.
            tiempoDelay += Time.deltaTime;

            persecucion = true;
        }
        else
        {
            if (tiempoDelay > 0)
                tiempoDelay -= Time.deltaTime * 0.8f;

            persecucion = false;
        }

        //empieza a seguir
        if (persecucion && tiempoDelay > delayDeteccion && sala.EnSala || rangoActual < rangoPeligroso && persecucion)
        {
            // && binds before ||, so the test reads (delay passed and player in sala) or (inside
            // rangoPeligroso), both needing persecucion; with a 2 s delay, walking in range inside
            // the room triggers after 2 s.
            if (!noPersecutaIdle)
            {
                grannyCode.PersonajeSeguir();
                cambiaVelocidad();

                tiempoDelay = 0;
                delayDeteccion = Random.Range(delayDeteccionMin, delayDeteccionMax);
            }
            else if (noPersecutaIdle && grannyCode.quieto)
            {

                // With noPersecutaIdle set, the trigger is ignored unless GrannyAI.quieto is true,
                // that is, while the agent is still away from its target.
                grannyCode.PersonajeSeguir();
                cambiaVelocidad();

                tiempoDelay = 0;
                delayDeteccion = Random.Range(delayDeteccionMin, delayDeteccionMax);
            }
        }
    }

    public void cambiaVelocidad()
    {
        // The speed is multiplied on the first trigger only, so a chase that keeps triggering every
        // frame does not compound it.
        if (velocidadCambiante > 0 && !velocidadCambiada)
        {
            navmesh.speed = navmesh.speed * velocidadCambiante;
            navmesh.angularSpeed = navmesh.angularSpeed * velocidadCambiante;
            velocidadCambiada = true;
        }
    }
}
