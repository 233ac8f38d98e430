/*
 * Tests the in-level controls: the pause button and its menu, the retry and mute buttons, and the
 * device back key with its quit dialog. PauseMenu and BackKey wire the controllers under a Canvas,
 * which World.Duel or BackKey must provide. Each test runs one frame so components start before it
 * acts. A pause is checked as a time scale of 0.0001 with menu animators sped up 10000-fold, so
 * 0.0001 × 10000 keeps their animations at normal pace. A resume is checked as a time scale of 1.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DuelScene;

namespace Game.Tests
{
    public class LevelMenuTests
    {
        private static ButtonPauseController PauseMenu()
        {
            GameObject button = Ui("ButtonPause", World.Named("Canvas").transform);
            button.AddComponent<Animator>();
            ButtonPauseController pause = button.AddComponent<ButtonPauseController>();
            // The two menu buttons start inactive; showing the menu must activate them.
            pause.buttonsList = new[] { Ui("ButtonRetry").AddComponent<Animator>(), Ui("ButtonMap").AddComponent<Animator>() };
            foreach (Animator menuButton in pause.buttonsList) menuButton.gameObject.SetActive(false);
            // The Up and Down panels get two and three animated parts.
            pause.UpBackgroundGui = Panel("Up", 2);
            pause.DownBackgroundGui = Panel("Down", 3);
            pause.PlayIcon = new Sprite();
            pause.PauseIcon = new Sprite();
            pause.ActualIconImage = button.AddComponent<Image>();
            pause.AdMobBannerOnPause = button.AddComponent<AdMobBanner>();
            return pause;
        }

        private static Animator Panel(string name, int children)
        {
            // Each panel sits under its own background object named after it.
            GameObject panel = Ui(name, Ui(name + "Background").transform);
            for (int i = 0; i < children; i++) Ui("Part", panel.transform).AddComponent<Animator>();
            return panel.AddComponent<Animator>();
        }

        [Fact]
        public void ThePauseMenuPausesAndResumes()
        {
            World.Duel();
            ButtonPauseController pause = PauseMenu();
            Animator pauseAnimator = pause.GetComponent<Animator>();
            EngineHost.RunFrame();
            // An interstitial is already cached after the first frame.
            Assert.Contains("cacheInterstitial", Chartboost.Calls);

            pause.ShowOrHidePauseMenu();
            pause.ShowAllMenuButtons();
            pause.ShowBackgroundGUI();
            Assert.Equal(0.0001f, Time.timeScale);
            // The play icon shows while paused, and the pause icon while running.
            Assert.Same(pause.PlayIcon, pause.ActualIconImage.sprite);
            Assert.True(pause.AdMobBannerOnPause.shown);
            Assert.True(pauseAnimator.GetBool("PauseStart"));
            Assert.All(pause.buttonsList, b => Assert.True(b.gameObject.activeSelf && b.speed == 10000));
            // Pausing ends with an interstitial shown, the last ad call.
            Assert.Equal("showInterstitial", Chartboost.Calls.Last());

            // A second toggle resumes the game and plays the buttons' End.
            pause.ShowOrHidePauseMenu();
            Assert.Equal(1, Time.timeScale);
            Assert.Same(pause.PauseIcon, pause.ActualIconImage.sprite);
            Assert.False(pause.AdMobBannerOnPause.shown);
            Assert.Equal(1, pauseAnimator.speed);
            Assert.All(pause.buttonsList, b => Assert.True(b.GetBool("End") && b.speed == 1));
            Assert.True(pause.UpBackgroundGui.GetBool("ButtonPressed"));
        }

        [Fact]
        public void ThePauseMenuLoadsScenesAtNormalSpeed()
        {
            DuelScene scene = World.Duel();
            ButtonPauseController pause = PauseMenu();
            EngineHost.RunFrame();
            // Set after the first frame so that LoadActualLevel loads Level2.
            scene.Control.ActualLevel = "Level2";

            pause.ShowOrHidePauseMenu();
            // LoadActualLevel is called with the game paused; the scene must load with the time
            // scale back at 1.
            pause.LoadActualLevel();
            EngineHost.RunFrame();

            Assert.Equal(1, Time.timeScale);
            Assert.Equal("Level2", Application.loadedLevelName);
            pause.LoadShopScene();
            EngineHost.RunFrame();
            Assert.Equal("MagicShop", Application.loadedLevelName);
        }

        [Fact]
        public void RetryStartsTheTransitionAndMuteSilencesTheGame()
        {
            World.Duel();
            ButtonRetryController retry = Ui("ButtonRetry").AddComponent<ButtonRetryController>();
            retry.AudioOnRetryButton = retry.gameObject.AddComponent<AudioSource>();
            retry.TransitionAnimator = Make("Transition").AddComponent<Animator>();
            retry.TransitionAnimator.gameObject.SetActive(false);
            ButtonMuteController mute = Ui("ButtonMute").AddComponent<ButtonMuteController>();
            mute.MuteIcon = Ui("MuteIcon");
            EngineHost.RunFrame();
            // The mute icon starts hidden, matching an unmuted game.
            Assert.False(mute.MuteIcon.activeSelf);

            retry.RetryLevel();
            mute.MuteGame();

            Assert.True(retry.TransitionAnimator.gameObject.activeSelf && retry.TransitionAnimator.GetBool("ToLevel"));
            Assert.True(retry.AudioOnRetryButton.isPlaying);
            // Muting pauses the AudioListener, shows the icon and stores mute in GameSettings; a
            // second MuteGame undoes the listener pause and hides the icon.
            Assert.True(AudioListener.pause && mute.MuteIcon.activeSelf && GameControl.instance.GameSettings.mute);
            mute.MuteGame();
            Assert.False(AudioListener.pause || mute.MuteIcon.activeSelf);
        }

        private static MobileButtonController BackKey(bool startScene = false)
        {
            MobileButtonController back = Make("MobileButtons").AddComponent<MobileButtonController>();
            back.IsStartScene = startScene;
            back.QuitDialogPrefab = Prefab("QuitDialog", true);
            back.QuitDialogPrefab.AddComponent<Animator>();
            back.QuitDialogPrefab.AddComponent<GuiQuitDialogController>();
            // The dialog must be parented to a Canvas, and the start-scene test builds no duel, so
            // a Canvas is added only when none exists.
            if (World.Named("Canvas") == null) Ui("Canvas");
            return back;
        }

        private static void Escape()
        {
            // The key must be set before the frame that reads it.
            EngineHost.SetKeysDown(KeyCode.Escape);
            EngineHost.RunFrame();
        }

        [Fact]
        public void TheBackKeyPausesAndOpensOneQuitDialogWhoseCancelResumes()
        {
            World.Duel();
            PauseMenu();
            BackKey();
            EngineHost.RunFrame();

            Escape();
            // A second Escape while the dialog is open must not open another dialog.
            Escape();
            GuiQuitDialogController[] dialogs = World.All<GuiQuitDialogController>();
            Assert.Single(dialogs);
            Assert.Same(World.Named("Canvas").transform, dialogs[0].transform.parent);
            Assert.Equal(0.0001f, Time.timeScale);

            // Cancelling resumes the game and removes the dialog on the next frame.
            dialogs[0].CancelQuit();
            EngineHost.RunFrame();
            Assert.Equal(1, Time.timeScale);
            Assert.Empty(World.All<GuiQuitDialogController>());
            Escape();
            World.All<GuiQuitDialogController>().Single().QuitGame();
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void CancellingTheQuitDialogLeavesThePauseMenusPause()
        {
            World.Duel();
            ButtonPauseController pause = PauseMenu();
            BackKey();
            EngineHost.RunFrame();
            // The pause menu is opened before Escape, so cancelling the quit dialog must keep the
            // time scale at 0.0001 rather than resume.
            pause.ShowOrHidePauseMenu();

            Escape();
            World.All<GuiQuitDialogController>().Single().CancelQuit();
            EngineHost.RunFrame();

            Assert.Equal(0.0001f, Time.timeScale);
        }

        [Fact]
        public void TheBackKeyQuitsOnTheStartScene()
        {
            World.NewGame();
            // On the start scene a single Escape is enough to request quitting.
            BackKey(true);
            EngineHost.RunFrame();

            Escape();

            Assert.True(EngineHost.QuitRequested);
        }
    }
}
