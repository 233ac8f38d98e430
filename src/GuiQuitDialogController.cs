using UnityEngine;

/// <summary>
/// Quit dialog opened by the back key: quits the game, or closes and gives the game back.
/// </summary>
public class GuiQuitDialogController : MonoBehaviour
{
    private MobileButtonController mobileButtonController;

    public void SetMobileButtonController(MobileButtonController mobileButtonController)
    {
        this.mobileButtonController = mobileButtonController;
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void CancelQuit()
    {
        // Scenes without a pause menu were not paused by the back key.
        if (mobileButtonController.pauseController != null)
        {
            mobileButtonController.PauseGame();
        }
        Destroy(gameObject);
    }
}
