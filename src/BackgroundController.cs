using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    private Animator animatorBackground;
    public bool BlackLayerActive;
    private WizardPlayerController wizardPlayerController;

    // Use this for initialization
    void Start()
    {
        animatorBackground = GetComponent<Animator>();
        wizardPlayerController = FindObjectOfType<WizardPlayerController>();
    }

    void Update()
    {
        // Only PREPARE and RELEASED change the flag. Any other state leaves the animator as it
        // was. A WizardPlayerController must exist in the scene.
        if (wizardPlayerController.castingState == CastingState.PREPARE)
        {
            animatorBackground.SetBool("prepareCastingState", true);
        }
        else if (wizardPlayerController.castingState == CastingState.RELEASED)
        {
            animatorBackground.SetBool("prepareCastingState", false);
        }
    }
}
