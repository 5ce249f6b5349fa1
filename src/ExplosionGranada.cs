using UnityEngine;

/// <summary>
/// Destroys the grenade on every call, whether or not the effect could spawn.
/// </summary>
public class ExplosionGranada : MonoBehaviour
{
    
    public AudioClip explosivo;
    public GameObject explosion;

    public void Explosion()
    {
        if (explosion != null)
        {
            // Instancia el prefab de partículas
            GameObject particulas = Instantiate(explosion, transform.position, Quaternion.identity);
            // The explosion prefab must have an AudioSource, or this line throws before the
            // ParticleSystem check.
            particulas.GetComponent<AudioSource>().PlayOneShot(explosivo); 

            // Obtiene el componente ParticleSystem y reproduce las partículas
            ParticleSystem ps = particulas.GetComponent<ParticleSystem>();
            if (ps != null)
            {
                ps.Play();
            
            }
            else
            {
                Debug.LogError("El prefab de partículas no contiene un componente ParticleSystem.");
            }
        }
        else
        {
            Debug.LogError("El prefab de partículas no está asignado.");
        }

        // Destruye el objeto que contiene el script después de activar las partículas
        Destroy(gameObject);
    }
}
