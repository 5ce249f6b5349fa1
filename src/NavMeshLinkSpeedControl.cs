using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Halves a NavMeshAgent's speed while it crosses an off-mesh link and restores it afterwards.
/// </summary>
public class NavMeshLinkSpeedControl : MonoBehaviour
{
    private NavMeshAgent agent;
    private float originalSpeed;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        // Base speed is read once at start; speed changes set by other code are overwritten every
        // frame.
        originalSpeed = agent.speed;
    }

    void Update()
    {
        if (agent.isOnOffMeshLink)
        {
            // Reducir la velocidad sobre un offmesh link
            agent.speed = originalSpeed * 0.5f; // Cambia este valor según lo necesario
        }
        else
        {
            // Restaurar la velocidad original
            agent.speed = originalSpeed;
        }
    }
}
