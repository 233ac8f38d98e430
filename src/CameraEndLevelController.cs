/*
 * Once GameControl stops allowing play, eases the camera's size and position back to the values
 * recorded in Start. After the timer passes timeToActivateAnimator, it enables the camera animator
 * and fires a win or lose trigger chosen by VictoryOfThePlayer. StartEndLevelEffect flags gained
 * gold and reparents the win effect. TransitionToLoseEndScene switches ambient music to clip 0 and
 * starts the lose-scene transition.
 */
using UnityEngine;

public class CameraEndLevelController : MonoBehaviour
{
    public GuiGoldCounterIndex GuiGoldCounterIndex;
    public Transform EffectContainer;
    public GameObject WinEndGameEffect;
    public Animator TransitionAnimator;
    public Animator CameraAnimator;
    private Vector3 CameraStartPosition;
    /// <summary>
    /// The initial 12 is overwritten by the camera's real size in Start.
    /// </summary>
    private float CameraStartSize = 12f;
    public float FactorChangeCamera = 0.05f;
    private bool endOfPositioningCamera;
    private float period;
    private float timeToActivateAnimator = 5f;

    public void StartEndLevelEffect()
    {
        GuiGoldCounterIndex.SetFlagForGainedGold();
        WinEndGameEffect.transform.SetParent(EffectContainer);
    }

    // Use this for initialization
    void Start()
    {
        CameraStartPosition = transform.position;
        CameraStartSize = camera.orthographicSize;
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameControl.instance.AllowedToPlay)
        {
            if (!endOfPositioningCamera)
            {
                bool range_size = Mathf.Abs(camera.orthographicSize - CameraStartSize) < 0.3f;
                if (!range_size)
                {
                    // Uses a fixed step of FactorChangeCamera × 5, which is 0.25 with the default.
                    // That is narrower than the 0.6-wide tolerance band of ±0.3, so the size
                    // cannot jump over the band.
                    camera.orthographicSize += ((CameraStartSize > camera.orthographicSize) ? 1 : (-1)) * FactorChangeCamera * 5;
                }

                bool range_position = (transform.position - CameraStartPosition).magnitude < 0.3f;
                if (!range_position)
                {
                    Vector3 direction = CameraStartPosition - transform.position;
                    // Moves 5% of the remaining distance each frame with the default factor,
                    // closing in gradually until it is within 0.3.
                    transform.position += direction * FactorChangeCamera;
                }

                // Both conditions must hold on the same frame. After that the flag is never
                // rechecked, so it stays true.
                endOfPositioningCamera = range_size && range_position;
            }

            // Once positioning has ended and the delay has run out, this branch runs every frame,
            // re-enabling the animator and setting the trigger again.
            if (endOfPositioningCamera && period > timeToActivateAnimator)
            {
                CameraAnimator.enabled = true;
                if (GameControl.instance.VictoryOfThePlayer)
                {
                    CameraAnimator.SetTrigger("WinEndLevel");
                }
                else
                {
                    CameraAnimator.SetTrigger("LoseEndLevel");
                }
            }
            else
            {
                // The timer also runs while the camera is still moving, so the 5-second delay
                // overlaps the positioning.
                period += Time.deltaTime;
            }
        }
    }

    public void TransitionToLoseEndScene()
    {
        MainAudioController.Instance.ChangeAmbientMusicTo(0);
        TransitionAnimator.gameObject.SetActive(true);
        TransitionAnimator.SetTrigger("ToLoseScene");
    }
}
