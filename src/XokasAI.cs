using UnityEngine;
using UnityEngine.AI;

public class XokasAI : MonoBehaviour
{
    private NavMeshAgent agent;
    public Transform player;
    public float maxDistance;
    public float normalSpeed;
    public float doubleSpeed;
    public float normalAngle;
    public float doubleAngle;

    void Start()
    {
        // Obtener el componente NavMeshAgent
        agent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        // Calcular la distancia entre el enemigo y su destino actual
        float distanceToPlayer = Vector3.Distance(transform.position, agent.destination);

        // Checked first so crossing a link always uses half the normal values, even when far
        // behind.
        if (agent.isOnOffMeshLink)
        {
            agent.speed = normalSpeed * 0.5f;
            agent.angularSpeed = normalAngle * 0.5f;
        }
        else if (distanceToPlayer > maxDistance)
        {
            agent.speed = doubleSpeed;
            agent.angularSpeed = doubleAngle;
        }
        else
        {
            agent.speed = normalSpeed;
            agent.angularSpeed = normalAngle;
        }

        // Establecer la posición del jugador como destino
        agent.SetDestination(player.position);
    }
}
