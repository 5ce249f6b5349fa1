using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// Skips the delivery cutscene on Space once CinematicaDelivery allows it, and only until the
/// kitchen part has been given back.
/// </summary>
public class saltearCinematicas : MonoBehaviour
{
    public bool saltearDelivery;
    // Cleared by EliminarObjetoAlFinalizarTimeline.SaltearCocina, so a finished cutscene is not
    // skipped again.
    public bool saltearCocina = true;
    public EliminarObjetoAlFinalizarTimeline eliminarObjeto;
    public PlayableDirector director;

    public void saltearDeliveryEscena()
    {
        if (saltearDelivery && saltearCocina)
        {
            eliminarObjeto.salteoReal = true;
            eliminarObjeto.SaltearCocina();
        }
    }

    /// <summary>
    /// Moves the cutscene to its last frame.
    /// </summary>
    public void Forward()
    {
        director.time = director.duration;
        director.Evaluate();
    }
}
