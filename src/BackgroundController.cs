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
        // PREPARE raises the black layer and any other state lifts it, so it goes once a spell is
        // found or the drawing fails. A WizardPlayerController must exist in the scene.
        if (wizardPlayerController.castingState == CastingState.PREPARE)
        {
            animatorBackground.SetBool("prepareCastingState", true);
        }
        else
        {
            animatorBackground.SetBool("prepareCastingState", false);
        }
    }
}
