using UnityEngine;

public class ParticlesAudioController : MonoBehaviour
{
    public AudioSource[] AudioToPlay;
    public static int NextNumber;

    /// <summary>
    /// indexOfAudio must be a valid index into AudioToPlay, otherwise this throws.
    /// </summary>
    public void PlayAudio(int indexOfAudio)
    {
        AudioToPlay[indexOfAudio].Play();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
