/*
 * Runs the in-game pause menu. ShowOrHidePauseMenu fires the pause button's animation and then
 * calls PauseGame, which flips isPaused, nearly stops time, swaps the icon and shows or hides an
 * AdMob banner. Menu buttons and background panels keep animating while time is almost frozen
 * because their Animator speed is multiplied by 10000, and it is divided back when they hide.
 * Start caches a Chartboost interstitial, and ShowAllMenuButtons displays it. Each load method
 * resets the time scale before changing scene.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;

public class ButtonPauseController : MonoBehaviour
{
    private bool isPaused;
    public Animator[] buttonsList;
    public Animator DownBackgroundGui;
    public Animator UpBackgroundGui;
    public Sprite PlayIcon;
    public Sprite PauseIcon;
    public Image ActualIconImage;
    public AdMobBanner AdMobBannerOnPause;
    private Animator pauseButtonAnimator;

    // Use this for initialization
    private void Start()
    {
        pauseButtonAnimator = GetComponent<Animator>();
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    public void PauseGame()
    {
        isPaused = !isPaused;
        if (isPaused)
        {
            // The time scale is 0.0001 rather than 0, so an Animator sped up by 10000 still
            // advances at 0.0001 × 10000 = 1 times normal speed.
            Time.timeScale = 0.0001f;
            ActualIconImage.sprite = PlayIcon;
            AdMobBannerOnPause.ShowBanner();
        }
        else
        {
            Time.timeScale = 1.0f;
            ActualIconImage.sprite = PauseIcon;
            AdMobBannerOnPause.HideBanner();
        }
    }

    public void ShowBackgroundGUI()
    {
        UpBackgroundGui.gameObject.transform.parent.gameObject.SetActive(true);
        DownBackgroundGui.gameObject.transform.parent.gameObject.SetActive(true);

        // The hierarchy must have these child indices, 1 on the upper panel and 2 on the lower
        // one, each holding an Animator.
        Animator upBGUIAnimator = UpBackgroundGui.transform.GetChild(1).GetComponent<Animator>();
        Animator downBGUIAnimator = DownBackgroundGui.transform.GetChild(2).GetComponent<Animator>();

        speedUpAnimation(UpBackgroundGui);
        speedUpAnimation(upBGUIAnimator);
        speedUpAnimation(DownBackgroundGui);
        speedUpAnimation(downBGUIAnimator);
    }

    public void HideBackgroundGUI()
    {
        Animator upBGUIAnimator = UpBackgroundGui.transform.GetChild(1).GetComponent<Animator>();
        Animator downBGUIAnimator = DownBackgroundGui.transform.GetChild(2).GetComponent<Animator>();

        UpBackgroundGui.SetTrigger("ButtonPressed");
        slowDownAnimation(UpBackgroundGui);
        slowDownAnimation(upBGUIAnimator);

        DownBackgroundGui.SetTrigger("ButtonPressed");
        slowDownAnimation(DownBackgroundGui);
        slowDownAnimation(downBGUIAnimator);
    }

    public void ShowOrHidePauseMenu()
    {
        // isPaused is read before PauseGame flips it, so this branch follows the state from before
        // the button press.
        if (isPaused)
        {
            HideAllMenuButtons();
            pauseButtonAnimator.SetTrigger("PauseHide");
            slowDownAnimation(pauseButtonAnimator);
        }
        else
        {
            pauseButtonAnimator.SetTrigger("PauseStart");
            speedUpAnimation(pauseButtonAnimator);
        }
        PauseGame();
    }

    public void ShowAllMenuButtons()
    {
        foreach (Animator element in buttonsList)
        {
            // Buttons become active only while isPaused is true.
            element.gameObject.SetActive(isPaused);
            speedUpAnimation(element);
        }
        Chartboost.showInterstitial(CBLocation.Default);
    }

    private void HideAllMenuButtons()
    {
        HideBackgroundGUI();
        foreach (Animator element in buttonsList)
        {
            slowDownAnimation(element);
            element.SetTrigger("End");
        }
    }

    private void speedUpAnimation(Animator anim)
    {
        // The guard keeps repeated calls from compounding, so at most one factor of 10000 is
        // applied. A speed of 1 becomes 10000, and slowDownAnimation turns it back into 1.
        if (anim.speed < (10000.0f))
        {
            anim.speed *= 10000.0f;
        }
    }

    private void slowDownAnimation(Animator anim)
    {
        if (anim.speed >= (10000.0f))
        {
            anim.speed /= 10000.0f;
        }
    }

    #region Load Methods

    public void LoadSpellBookScene()
    {
        // Time.timeScale is global and carries over to the next scene, so it is reset from the
        // paused value first.
        Time.timeScale = 1.0f;
        Application.LoadLevel("SpellBookScene");
    }

    public void LoadChoiceLevelScene()
    {
        Time.timeScale = 1.0f;
        Application.LoadLevel("ChoiceLevel");
    }

    public void LoadUpgradeSpellsTreeScene()
    {
        Time.timeScale = 1.0f;
        Application.LoadLevel("UpgradeSpellTree");
    }

    public void LoadShopScene()
    {
        Time.timeScale = 1.0f;
        Application.LoadLevel("MagicShop");
    }

    public void LoadActualLevel()
    {
        Time.timeScale = 1.0f;
        Application.LoadLevel(GameControl.instance.ActualLevel);
    }

    #endregion Load Methods

    public bool IsGamePaused()
    {
        return isPaused;
    }
}
