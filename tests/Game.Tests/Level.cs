/*
 * Builds the level-scene objects the level tests need besides the duel: the ambient music player,
 * the camera's end-of-level controller with its gold counter, gold coins, a Level1 whose win and
 * loss both load EndLevel, the EndLevel scene's controls, and a story tale. Each builder fills the
 * component fields the controllers read. Coin relies on EndOfLevel having put a GuiGoldController
 * on the gold counter, because it reads that controller through GuiGoldCounterIndex.
 */
using UnityEngine;
using UnityEngine.UI;
using static DuelScene;

namespace Game.Tests
{
    /// <summary>Objects of a level beyond the duel itself, as the level's scene holds them.</summary>
    public static class Level
    {
        public static AudioClip[] Music()
        {
            GameObject player = Make("MainAudio");
            player.AddComponent<AudioSource>();
            // Two empty clips are returned so a test can check which one the music player switches
            // to.
            AudioClip[] clips = { new AudioClip(), new AudioClip() };
            player.AddComponent<MainAudioController>().AmbientClips = clips;
            return clips;
        }

        public static CameraEndLevelController EndOfLevel(DuelScene scene)
        {
            CameraEndLevelController end = scene.Camera.gameObject.AddComponent<CameraEndLevelController>();
            end.CameraAnimator = scene.Camera.gameObject.AddComponent<Animator>();
            // The camera animator starts disabled; the loss test checks that it is turned on only
            // after the camera has eased back.
            end.CameraAnimator.enabled = false;
            end.TransitionAnimator = Make("Transition").AddComponent<Animator>();
            // The transition stays inactive until the end sequence activates it.
            end.TransitionAnimator.gameObject.SetActive(false);
            end.EffectContainer = Make("EffectContainer").transform;
            end.WinEndGameEffect = Make("WinEndGameEffect");
            GameObject gold = Ui("GoldCounter");
            gold.AddComponent<Text>();
            gold.AddComponent<GuiGoldController>();
            end.GuiGoldCounterIndex = gold.AddComponent<GuiGoldCounterIndex>();
            return end;
        }

        public static GoldCoinController Coin(CameraEndLevelController end, int index)
        {
            GameObject coin = Make("GoldCoin", Make("Coin").transform);
            coin.AddComponent<Animator>();
            coin.AddComponent<BoxCollider2D>();
            GoldCoinController controller = coin.AddComponent<GoldCoinController>();
            controller.GuiGoldController = end.GuiGoldCounterIndex.GetComponent<GuiGoldController>();
            controller.IndexOfGoldToGain = index;
            controller.EffectOnGain = Particles("GainEffect", coin.transform).gameObject;
            // The gain effect lasts 1 s and starts inactive; the coin test runs 1.1 s before
            // expecting the coin destroyed.
            controller.EffectOnGain.GetComponent<ParticleSystem>().duration = 1;
            controller.EffectOnGain.SetActive(false);
            return controller;
        }

        /// <summary>Level1 whose end effects, the win's and the loss's, hold a Loader of the scene after
        /// the level.</summary>
        public static DuelScene Level1WithItsEnd()
        {
            DuelScene scene = DuelScene.Build();
            scene.Ai.chanceToPrepareSpell = 1;
            ((GameObject)Resources.Load("WinEndGameEffect")).AddComponent<Loader>().scene = "EndLevel";
            scene.Player.GetComponent<HealthBarController>().endGameHandler.AddComponent<Loader>().scene = "EndLevel";
            return scene;
        }

        /// <summary>The scene after a level: its texts, the level-up notification waiting inactive, and
        /// the buttons to the map and to the level again.</summary>
        public static void AfterLevel()
        {
            EndLevelController end = Ui("EndLevel").AddComponent<EndLevelController>();
            end.LevelTimeText = Ui("Time").AddComponent<Text>();
            end.LevelPointsText = Ui("Points").AddComponent<Text>();
            end.BestScoreText = Ui("BestScore").AddComponent<Text>();
            end.LevelUpNotification = TutorialTests.Notification();
            // Kept inactive so a test can tell whether a level-up turned it on.
            end.LevelUpNotification.SetActive(false);
            // This ButtonPauseController gives the level test LoadChoiceLevelScene to reach the
            // map.
            Ui("Buttons").AddComponent<ButtonPauseController>();
        }

        /// <summary>A tale, waiting inactive as the level's scene holds it.</summary>
        public static GameObject Tale(int number)
        {
            GameObject tale = Ui("Tale");
            tale.SetActive(false);
            tale.AddComponent<Animator>();
            tale.AddComponent<StoryTaleController>().TaleNumber = number;
            return tale;
        }
    }
}
