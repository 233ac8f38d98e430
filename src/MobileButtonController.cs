/*
 * Handles the Escape key. In the start scene it quits the application. Elsewhere it pauses through
 * its own time-scale toggle when a ButtonPauseController was found, then opens a quit dialog from
 * the prefab under the Canvas and hands itself to the dialog. While the dialog exists, further
 * presses are ignored.
 */
using UnityEngine;

public class MobileButtonController : MonoBehaviour
{
    public bool IsStartScene = false;
    public ButtonPauseController pauseController;
    private bool isPaused;
    public GameObject QuitDialogPrefab;
    private Transform quitDialogTransform;
    private Transform canvasTransform;

    // Use this for initialization
    void Start()
    {
        canvasTransform = GameObject.Find("Canvas").transform;
        pauseController = FindObjectOfType(typeof(ButtonPauseController)) as ButtonPauseController;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // An open dialog blocks further Escape handling.
            if (quitDialogTransform != null)
            {
                return;
            }

            if (IsStartScene)
            {
                // Execution continues past Quit on this frame, so the pause and dialog code below
                // still runs.
                Application.Quit();
            }

            if (pauseController != null)
            {
                PauseGame();
            }

            ShowQuitDialog();
        }
    }

    /// <summary>
    /// If the pause menu already paused the game, only isPaused is set and the time scale is left
    /// alone. Otherwise the flag and the time scale toggle together. Update calls this only when
    /// pauseController was found.
    /// </summary>
    public void PauseGame()
    {
        if (pauseController.IsGamePaused())
        {
            isPaused = true;
        }
        else
        {
            isPaused = !isPaused;
            if (isPaused)
            {
                Time.timeScale = 0.0001f;
            }
            else
            {
                Time.timeScale = 1.0f;
            }
        }
    }

    public void ShowQuitDialog()
    {
        if (quitDialogTransform == null)
        {
            // The prefab must carry a GuiQuitDialogController, which the setup below requires.
            quitDialogTransform = ((GameObject)Instantiate(QuitDialogPrefab)).transform;

            if (canvasTransform == null)
            {
                canvasTransform = GameObject.Find("Canvas").transform;
            }
            quitDialogTransform.SetParent(canvasTransform);

            // Places the dialog 450 units above the canvas centre in local space, at unit scale.
            quitDialogTransform.localPosition = new Vector3(0, 450, 0);
            quitDialogTransform.localScale = Vector3.one;
            quitDialogTransform.gameObject.GetComponent<GuiQuitDialogController>().SetMobileButtonController(this);
        }
    }

    private void speedUpAnimation(Animator anim)
    {
        if (anim.speed < (10000.0f))
        {
            anim.speed *= 10000.0f;
        }
    }

    private void slowDownAnimation()
    {
        // Toggles the pause state again before the dialog's animator speed is divided back down.
        PauseGame();

        Animator anim = quitDialogTransform.gameObject.GetComponent<Animator>();
        if (anim.speed >= (10000.0f))
        {
            anim.speed /= 10000.0f;
        }
    }
}
