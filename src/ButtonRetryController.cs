using UnityEngine;

public class ButtonRetryController : MonoBehaviour
{
    /// <summary>
    /// Sends the player back into the level by playing a retry sound and firing the transition
    /// animator's ToLevel trigger. The sound's volume is set from the sound-effects setting at
    /// start.
    /// </summary>
    public Animator TransitionAnimator;
    public AudioSource AudioOnRetryButton;

    // Use this for initialization
    void Start()
    {
        AudioOnRetryButton.volume = GameControl.instance.GameSettings.soundFx;
    }

    public void RetryLevel()
    {
        // The transition object may be hidden, so it is activated before its animator receives the
        // trigger.
        if (!TransitionAnimator.gameObject.activeSelf)
        {
            TransitionAnimator.gameObject.SetActive(true);
        }
        AudioOnRetryButton.Play();
        TransitionAnimator.SetTrigger("ToLevel");
    }

    public void DeactivateGameObject()
    {
        gameObject.SetActive(false);
    }
}
