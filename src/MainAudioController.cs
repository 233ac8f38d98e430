/*
 * Keeps a single persistent ambient-music player across scenes. The first instance registers
 * itself and survives scene loads, and any later copy destroys itself. The volume comes from the
 * soundMusic setting at start and on each track change.
 */
using UnityEngine;

public class MainAudioController : MonoBehaviour
{
    private static MainAudioController instance = null;

    public static MainAudioController Instance
    {
        get { return instance; }
    }

    public AudioClip[] AmbientClips;
    private AudioSource MainAudioSource;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            // Returns right away so the duplicate neither survives the load nor restarts playback.
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);

        MainAudioSource = GetComponent<AudioSource>();
        MainAudioSource.Play();
    }

    // Use this for initialization
    void Start()
    {
        MainAudioSource.volume = GameControl.instance.GameSettings.soundMusic;
    }

    public void ChangeAmbientMusicTo(int i)
    {
        // i must be a valid index into AmbientClips.
        MainAudioSource.clip = AmbientClips[i];
        MainAudioSource.volume = GameControl.instance.GameSettings.soundMusic;
        MainAudioSource.Play();
    }

    public void ChangeMusicVolume(float value)
    {
        MainAudioSource.volume = value;
    }
}
