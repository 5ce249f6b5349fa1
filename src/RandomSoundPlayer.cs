using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomSoundPlayer : MonoBehaviour
{
    public List<AudioClip> soundClips;
    public List<AudioClip> alternateSoundClips; // Lista alternativa de clips de audio
    public bool useAlternateClips = false;      // Booleano que determina si usar clips alternativos

    List<int> playedIndexes = new List<int>();
    public GrannyTeEscucha sala;
    private AudioSource audioSource;
    private bool isPlaying = false;
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        StartCoroutine(PlayRandomSoundCoroutine());
    }

    private void Update()
    {
        // Sounds keep playing on schedule; leaving the room only mutes them.
        if (sala.EnSala)
        {
            audioSource.volume = 1f;
        }
        else
        {
            audioSource.volume = 0f;
        }
    }

    IEnumerator PlayRandomSoundCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(5f); // Esperar 5 segundos entre cada intento de reproducir un sonido aleatorio
            if (!isPlaying)
            {
                PlayRandomSound();
            }
        }
    }

    void PlayRandomSound()
    {
        isPlaying = true;
        List<AudioClip> currentClips = useAlternateClips ? alternateSoundClips : soundClips; // Usar las listas alternativas si useAlternateClips es true
        if (currentClips.Count == 0)
        {
            Debug.LogWarning("No sound clips assigned.");
            isPlaying = false;
            return;
        }

        // A switch to a shorter list can leave every one of its indexes played; the set starts
        // again.
        if (playedIndexes.Count >= currentClips.Count)
        {
            playedIndexes.Clear();
        }

        int randomIndex = Random.Range(0, currentClips.Count);
        // Indexes already played are skipped until the whole set has been played, then the set is
        // cleared.
        if (!playedIndexes.Contains(randomIndex))
        {
            audioSource.PlayOneShot(currentClips[randomIndex]);
            playedIndexes.Add(randomIndex);

            // Reiniciar la lista de índices reproducidos después de reproducir todos los sonidos
            if (playedIndexes.Count >= currentClips.Count)
            {
                playedIndexes.Clear();
            }
        }
        else
        {
            // Retries by recursion; the number of attempts is random.
            PlayRandomSound(); // Si el índice ya ha sido reproducido, intenta reproducir un sonido diferente
        }
        // The method is synchronous, so isPlaying is false again before the coroutine next checks
        // it.
        isPlaying = false;
    }


}
