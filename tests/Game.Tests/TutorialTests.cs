/*
 * Tests the tutorial flow, the tutorial finger and the level-up notification. Each test starts
 * from a fresh World.Duel or World.NewGame. The helpers build tutorials, listeners and the
 * notification from plain GameObjects and the components their controllers read. Then frames and
 * touches are driven through EngineHost and World.Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DuelScene;

namespace Game.Tests
{
    public class TutorialTests
    {
        /// <summary>
        /// Builds a tutorial prefab, which can chain to a next one through NextTutorial.
        /// </summary>
        private static GameObject TutorialPrefab(int number, bool inLevel, GameObject next = null)
        {
            GameObject tutorial = Prefab("Tutorial" + number, true);
            tutorial.AddComponent<Animator>();
            TutorialController controller = tutorial.AddComponent<TutorialController>();
            controller.tutorialNumber = number;
            controller.InLevelTutorial = inLevel;
            controller.NextTutorial = next;
            controller.CheckImage = Ui("Check", tutorial.transform);
            return tutorial;
        }

        /// <summary>
        /// The listener only fires once casting reaches PREPARE.
        /// </summary>
        private static TutorialListener Listener(int number, GameObject tutorial)
        {
            TutorialListener listener = Make("TutorialListener").AddComponent<TutorialListener>();
            listener.TutorialNumber = number;
            listener.TutorialToActivate = tutorial;
            listener.StateToActivateTutorial = CastingState.PREPARE;
            return listener;
        }

        [Fact]
        public void AnInLevelTutorialComesWithItsStatePausesAndLeadsToTheNext()
        {
            DuelScene scene = World.Duel();
            Listener(3, TutorialPrefab(3, true, TutorialPrefab(4, true)));
            EngineHost.RunFrame();

            // Three touches begin at the same point. The assertions after it expect this to bring
            // casting to PREPARE, so the listener fires within the run that follows (about five
            // 0.02 s frames).
            EngineHost.SetTouches(Finger(TouchPhase.Began, Vector2.zero), Finger(TouchPhase.Began, Vector2.zero), Finger(TouchPhase.Began, Vector2.zero));
            World.Run(0.1f);
            TutorialController tutorial = World.All<TutorialController>().Single();
            // The shown tutorial is re-parented under the Canvas, and the listener removes itself
            // once it has fired.
            Assert.Same(World.Named("Canvas").transform, tutorial.transform.parent);
            Assert.Empty(World.All<TutorialListener>());

            tutorial.PauseGame();
            Assert.True(AudioListener.pause);
            // Pausing uses a timeScale of 0.0001 rather than zero.
            Assert.Equal(0.0001f, Time.timeScale);
            tutorial.CloseTutorial();
            Assert.True(tutorial.GetComponent<Animator>().GetBool("CloseTutorial"));
            tutorial.DestroGameObject();
            // After DestroGameObject and one frame, audio and time are restored. Tutorial 3 is
            // marked false as done, and tutorial 4 replaces it as the only controller.
            EngineHost.RunFrame();

            Assert.False(AudioListener.pause);
            Assert.Equal(1, Time.timeScale);
            Assert.False(scene.Control.Tutorial[3]);
            Assert.Equal(4, World.All<TutorialController>().Single().tutorialNumber);
        }

        [Fact]
        public void ATutorialAlreadyDoneIsRemovedAndTheToggleIsSaved()
        {
            DuelScene scene = World.Duel();
            // Tutorial 5 is already marked done before the first frame, so its listener should
            // remove itself instead of showing anything.
            scene.Control.Tutorial[5] = false;
            TutorialListener listener = Listener(5, Make("Tutorial5"));
            GameObject shown = Object.Instantiate(TutorialPrefab(6, false)) as GameObject;
            EngineHost.RunFrame();
            // Unity's == reports a destroyed object as null, while the field is still readable on
            // the managed object.
            Assert.True(listener == null && listener.TutorialToActivate == null);

            shown.GetComponent<TutorialController>().TurnTutorialOnOff();

            Assert.True(shown.GetComponent<TutorialController>().CheckImage.activeSelf);
            Assert.False(scene.Control.Tutorial[6]);
            // EngineHost.Reset leaves GAME_DATA_PATH untouched, unlike World.Reset. So the new
            // GameControl reads the same save folder and must see the toggled value.
            EngineHost.Reset();
            Assert.False(World.AddGameControl().Tutorial[6]);
        }

        [Fact]
        public void TheTutorialFingerShowsWhileDrawing()
        {
            DuelScene scene = World.Duel();
            GameObject finger = Make("TutorialFinger");
            finger.AddComponent<Animator>().enabled = false;
            TutorialFingerController fingerController = finger.AddComponent<TutorialFingerController>();
            fingerController.TutorialTrailPrefab = Prefab("TutorialTrail");
            TutorialListenerForFinger listener = Make("FingerListener").AddComponent<TutorialListenerForFinger>();
            EngineHost.RunFrame();
            // The first frame re-enables the finger's Animator and hides the finger until drawing
            // starts.
            Assert.True(finger.GetComponent<Animator>().enabled);
            Assert.False(finger.activeSelf);

            EngineHost.SetTouches(Finger(TouchPhase.Began, Vector2.zero), Finger(TouchPhase.Began, Vector2.zero), Finger(TouchPhase.Began, Vector2.zero));
            World.Run(0.1f);
            Assert.True(finger.activeSelf);
            fingerController.InitiateTrail();
            Transform first = finger.transform.GetChild(0);
            // A second InitiateTrail detaches the previous trail, leaving exactly one child.
            fingerController.InitiateTrail();
            Assert.Null(first.parent);
            Assert.Equal(1, finger.transform.childCount);

            Object.Destroy(listener.gameObject);
            // Destroy takes effect at the end of a frame. One frame removes the listener, and the
            // next removes the finger it takes down.
            EngineHost.RunFrame();
            EngineHost.RunFrame();
            Assert.True(finger == null);
        }

        [Fact]
        public void TheLevelUpNotificationListsTheSpellsOfTheNewLevel()
        {
            GameControl control = World.NewGame();
            control.WizardLevel = 5;
            GameObject notification = Notification();
            EngineHost.RunFrame();

            NotificationController controller = notification.GetComponent<NotificationController>();
            // At level 5 only two of the three slots are active, in icon order. The description
            // becomes "Level 5" from the preset "Level " text.
            Assert.Equal(new[] { "FireBall", "ForceField" }, controller.TransformForSpellNotification.Where(t => t.gameObject.activeSelf)
                .Select(t => t.GetChild(0).GetComponent<Text>().text));
            Assert.Equal("Level 5", controller.DescriptionText.text);
            Assert.NotNull(World.Named("FireBallIcon(Clone)"));

            // At level 2 the notification destroys itself after one frame.
            control.WizardLevel = 2;
            GameObject none = Notification();
            EngineHost.RunFrame();
            Assert.True(none == null);
        }

        /// <summary>
        /// Builds three inactive slots, each with a Text child holding the name. It also sets two
        /// icon prefabs and a description preset to "Level ".
        /// </summary>
        internal static GameObject Notification()
        {
            GameObject notification = Ui("Notification");
            notification.AddComponent<Animator>();
            NotificationController controller = notification.AddComponent<NotificationController>();
            controller.TransformForSpellNotification = new RectTransform[3];
            for (int i = 0; i < 3; i++)
            {
                controller.TransformForSpellNotification[i] = (RectTransform)Ui("Slot", notification.transform).transform;
                Ui("Name", controller.TransformForSpellNotification[i]).AddComponent<Text>();
                controller.TransformForSpellNotification[i].gameObject.SetActive(false);
            }
            controller.SpellsIcons = new[] { Prefab("FireBallIcon", true), Prefab("ForceFieldIcon", true) };
            controller.DescriptionText = Ui("Description", notification.transform).AddComponent<Text>();
            controller.DescriptionText.text = "Level ";
            return notification;
        }
    }
}
