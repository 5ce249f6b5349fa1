/*
 * Moves a NavMesh agent between the destinations in random order without repeats, lingering at
 * each one, and switches to following the player for good once PersonajeSeguir is called.
 * SetRandomDestination draws and removes one remaining point; when none is drawn it flags the
 * round done and Update refills the list. tiempoDestino times the wait at a point, because
 * UpdateAnimator zeroes it while the agent is farther than idlePorDistancia.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class GrannyAI : MonoBehaviour
{
    /// <summary>
    /// Working copy of destinations, shrunk by one point per pick.
    /// </summary>
    private List<Transform> destinationsToVisit = new List<Transform>();
    public Transform[] destinations;

    private NavMeshAgent agent;
    private bool allDestinationsVisited = false;
    public Animator animator;
    public Transform player;
    public bool persecucion = false;

    public float tiempoDestino;
    public float tiempoMaximo;

    public bool quieto;
    public float idlePorDistancia;
    public float velocidadHardcore;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        SetDestinationsToVisit();
        SetRandomDestination();

        if (PlayerPrefs.GetInt("hardcore", 0) == 1 && velocidadHardcore > 0)
            agent.speed = velocidadHardcore;
    }

    void SetDestinationsToVisit()
    {
        destinationsToVisit.AddRange(destinations);
    }

    public void PersonajeSeguir()
    {
        if (agent != null)
        {
            agent.SetDestination(player.position);
            // persecucion is never cleared here, so once set, Update retargets the player every
            // frame and random roaming stops.
            persecucion = true;
        }
    }

    void SetRandomDestination()
    {
        Debug.Log("setRandomDestination");
        if (destinationsToVisit.Count > 0 && agent.remainingDistance < 0.1f)
        {
            int index = Random.Range(0, destinationsToVisit.Count);
            agent.SetDestination(destinationsToVisit[index].position);
            destinationsToVisit.RemoveAt(index);
            tiempoDestino = 0;
        }
        else
        {
            // Reached when the list is empty or the agent is still 0.1 or more from its target;
            // either way Update refills the list next.
            allDestinationsVisited = true;
        }
    }

    void Update()
    {
        // quieto is true while the agent is still at least 0.1 from its target and false once it
        // arrives; GrannyDetector reads it.
        if (agent.remainingDistance < 0.1f)
        {
            quieto = false;
        }
        else
        {
            quieto = true;
        }

        if (persecucion)
        {
            agent.SetDestination(player.position);
        }

        tiempoDestino += Time.deltaTime;

        // With tiempoMaximo 3, the agent waits about 3 s after coming within idlePorDistancia of a
        // point before the next one is drawn.
        if (!persecucion && !allDestinationsVisited && agent.remainingDistance < 0.1 && tiempoDestino > tiempoMaximo)
        {
            SetRandomDestination();
        }

        UpdateAnimator();

        if (allDestinationsVisited)
        {
            ResetDestinations();
        }
    }

    void ResetDestinations()
    {
        destinationsToVisit.Clear();
        SetDestinationsToVisit();
        allDestinationsVisited = false;
    }

    void UpdateAnimator()
    {
        if (agent.remainingDistance > idlePorDistancia)
        {
            tiempoDestino = 0;
            animator.SetBool("walk", true);
        }
        else
        {
            animator.SetBool("walk", false);
        }
    }
}
