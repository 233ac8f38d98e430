/*
 * Tests the menus outside levels: the intro, the main scene's play button, the flying title
 * letters, the level map with its path and level buttons, level loading through the transition,
 * and the map's title, hat rewards and scrolling. Intro and Map build the scene objects the
 * controllers read, and Hidden creates parts that start inactive. The tests start from
 * World.NewGame and set GameControl state such as LevelComplete or a best score. They then run
 * frames or simulated time and check animator flags, loaded scene names and GameControl's level
 * data.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DuelScene;

namespace Game.Tests
{
    public class MenuTests
    {
        private static GameObject Hidden(string name)
        {
            GameObject go = Make(name);
            go.SetActive(false);
            return go;
        }

        private static MainCameraScript Intro()
        {
            World.NewGame();
            // The intro's two parts start hidden so their timed activation can be checked.
            MainCameraScript intro = Make("Main Camera").AddComponent<MainCameraScript>();
            intro.startingFireBall = Hidden("StartingFireBall");
            intro.EndIntro = Hidden("EndIntro");
            return intro;
        }

        [Fact]
        public void TheIntroShowsItsPartsByTimeThenOpensTheMainScene()
        {
            MainCameraScript intro = Intro();

            // startingFireBall appears by 1.1 s and EndIntro by 7.6 s with no scene loaded yet;
            // mainScene is loaded by 9.7 s.
            World.Run(1.1f);
            Assert.True(intro.startingFireBall.activeSelf);
            Assert.False(intro.EndIntro.activeSelf);
            World.Run(6.5f);
            Assert.True(intro.EndIntro.activeSelf);
            Assert.Null(Application.loadedLevelName);
            World.Run(2.1f);
            Assert.Equal("mainScene", Application.loadedLevelName);
        }

        [Fact]
        public void ATouchJumpsToTheEndOfTheIntro()
        {
            MainCameraScript intro = Intro();
            EngineHost.RunFrame();

            // A touch that begins shows both parts at once; mainScene then loads 2.1 s later.
            EngineHost.SetTouches(Finger(TouchPhase.Began, Vector2.zero));
            EngineHost.RunFrame();
            Assert.True(intro.EndIntro.activeSelf && intro.startingFireBall.activeSelf);
            World.Run(2.1f);
            Assert.Equal("mainScene", Application.loadedLevelName);
        }

        [Fact]
        public void PlayStartsTheMenuAnimationsAndTheCameraLoadsTheMenu()
        {
            World.NewGame();
            PlayScript play = Ui("ButtonPlay").AddComponent<PlayScript>();
            play.gameObject.AddComponent<Animator>();
            play.CameraAnimator = Make("Main Camera").AddComponent<Animator>();
            play.ButtonsAnimator = Ui("Buttons").AddComponent<Animator>();
            play.MainSceneGUIAnimator = Ui("GUI").AddComponent<Animator>();
            // The CameraMainSceneController on the camera handles the LoadMenuGame message, and
            // the scene loads on the next frame.
            play.CameraAnimator.gameObject.AddComponent<CameraMainSceneController>();

            play.play();
            play.CameraAnimator.SendMessage("LoadMenuGame");
            EngineHost.RunFrame();

            Assert.True(play.CameraAnimator.GetBool("ButtonPlayPressed") && play.ButtonsAnimator.GetBool("ButtonsFadeDown"));
            Assert.True(play.GetComponent<Animator>().GetBool("PlayButtonFadeDown") && play.MainSceneGUIAnimator.GetBool("ButtonPressed"));
            Assert.Equal("MenuGame", Application.loadedLevelName);
        }

        [Fact]
        public void TheTitlesLettersFlyHomeAndStop()
        {
            World.NewGame();
            TitleShatterController title = Make("Title").AddComponent<TitleShatterController>();
            // Left and Right become children 0 and 1, so the letters added after them are children
            // 2 to 4.
            title.StartPointLeft = Make("Left", title.transform).transform;
            title.StartPointLeft.localPosition = new Vector3(-10, 5, 0);
            title.StartPointRight = Make("Right", title.transform).transform;
            title.StartPointRight.localPosition = new Vector3(10, 5, 0);
            title.Devation = 1;
            float[] homes = { -2, 0, 2 };
            foreach (float x in homes)
            {
                GameObject letter = Make("Letter", title.transform);
                letter.transform.localPosition = new Vector3(x, 0, 0);
                letter.AddComponent<Rigidbody2D>();
            }
            EngineHost.RunFrame();

            // Children 2, 3 and 4 are the letters with homes −2, 0 and 2.
            Transform[] letters = Enumerable.Range(2, 3).Select(title.transform.GetChild).ToArray();
            // After the first frame each letter's x velocity points toward its home: it is
            // positive exactly when the letter is left of its home.
            Assert.All(letters.Zip(homes), l => Assert.True((l.First.rigidbody2D.velocity.x > 0) == (l.First.localPosition.x < l.Second)));
            // By 2.5 s every letter sits at its home x and has stopped.
            World.Run(2.5f);
            Assert.Equal(homes, letters.Select(l => l.localPosition.x));
            Assert.All(letters, l => Assert.Equal(Vector2.zero, l.rigidbody2D.velocity));
        }

        private static ButtonLevelController LevelButton(string level, float x, Animator nextStep = null)
        {
            GameObject button = Ui(level);
            button.transform.localPosition = new Vector3(x, 0, 0);
            button.AddComponent<Animator>();
            ButtonLevelController controller = button.AddComponent<ButtonLevelController>();
            controller.LevelName = level;
            // Without nextStep the array is empty, so the button starts no path.
            controller.PossiblePathsStartAnimators = nextStep == null ? new Animator[0] : new[] { nextStep };
            controller.EffectOnGain = Prefab("StatueEffect");
            // A volume of 0.8 lets the map test check that it is scaled by the soundFx setting.
            controller.EffectOnGain.AddComponent<AudioSource>().volume = 0.8f;
            return controller;
        }

        /// <summary>The level map (ChoiceLevel): Level1 and Level2 with one step of the path between them.</summary>
        internal static LevelActivator Map()
        {
            // Level2 is built first so the step can point at its animator and share its gain
            // effect.
            ButtonLevelController level2 = LevelButton("Level2", 2260);
            PathTriangleStepController step = Ui("Step").AddComponent<PathTriangleStepController>();
            step.gameObject.AddComponent<Animator>();
            step.LevelName = "Level2";
            step.AnimatorNextStepOnPath = level2.GetComponent<Animator>();
            step.EffectOnGain = level2.EffectOnGain;
            // Level1's path starts at the step, which leads on to Level2.
            ButtonLevelController level1 = LevelButton("Level1", 1130, step.GetComponent<Animator>());
            LevelActivator map = Make("LevelActivator").AddComponent<LevelActivator>();
            map.ChoiceLevelScrollBar = Ui("Scrollbar").AddComponent<Scrollbar>();
            map.ButtonsControllers = new[] { level1, level2 };
            map.PositionToShowMap = (RectTransform)Ui("MapStart").transform;
            map.ModalBackgroundWhileAnimationPath = Hidden("ModalBackgroundWhileAnimationPath");
            return map;
        }

        [Fact]
        public void AfterACompletedLevelTheMapShowsThePathOnceAndUnlocksTheNextLevel()
        {
            GameControl control = World.NewGame();
            // LevelComplete is set as after a won level, and soundFx 0.5 will scale the effect
            // volume.
            control.LevelComplete = true;
            control.GameSettings.soundFx = 0.5f;
            LevelActivator map = Map();
            ButtonLevelController level1 = map.ButtonsControllers[0], level2 = map.ButtonsControllers[1];
            PathTriangleStepController step = World.All<PathTriangleStepController>().Single();
            EngineHost.RunFrame();

            // With LevelComplete set, the first frame scrolls the map to 0.1 and shows the modal
            // background. It also marks level 1 complete, clears the flag and starts the path's
            // step.
            Assert.Equal(0.1f, map.ChoiceLevelScrollBar.value, 4);
            Assert.True(map.ModalBackgroundWhileAnimationPath.activeSelf);
            Assert.True(control.WizardLevelData[0].isComplete);
            Assert.False(control.LevelComplete);
            Assert.True(level1.GetComponent<Animator>().GetBool("LevelAvailable"));
            Assert.False(level2.GetComponent<Animator>().GetBool("LevelAvailable"));
            Assert.True(step.GetComponent<Animator>().GetBool("NextStep"));

            step.NextStep();
            // The step's effect plays at 0.8 × 0.5 = 0.4.
            Assert.Equal(0.4f, step.GetComponentsInChildren<AudioSource>().Single().volume, 4);
            Assert.True(level2.GetComponent<Animator>().GetBool("NextStep"));
            level2.SetActiveLevel();
            EngineHost.RunFrame();
            Assert.True(control.WizardLevelData[1].available);
            // Activating Level2 makes it available, and after a frame the modal background is
            // removed.
            Assert.True(map.ModalBackgroundWhileAnimationPath == null);
            EngineHost.Reset();
            // A fresh GameControl after an engine reset still finds level 2 available, so the
            // change was saved.
            Assert.True(World.AddGameControl().WizardLevelData[1].available);
        }

        [Fact]
        public void OnlyAnAvailableLevelIsLoadedThroughTheTransition()
        {
            GameControl control = World.NewGame();
            TransitionEffectController transition = Make("Transition").AddComponent<TransitionEffectController>();
            transition.gameObject.AddComponent<Animator>();
            transition.gameObject.SetActive(false);
            LevelLoader locked = Ui("Level2").AddComponent<LevelLoader>();
            locked.LevelName = "Level2";
            locked.TransitionEffect = transition;
            LevelLoader open = Ui("Level1").AddComponent<LevelLoader>();
            open.LevelName = "Level1";
            open.TransitionEffect = transition;
            // ActualLevel starts as Level3 so the test can see LoadLevel overwrite it.
            control.ActualLevel = "Level3";

            // Level2 is not available in a new game, so its loader leaves the transition inactive.
            locked.LoadLevel();
            Assert.False(transition.gameObject.activeSelf);
            open.LoadLevel();
            Assert.Equal("Level1", control.ActualLevel);
            Assert.True(transition.gameObject.activeSelf && transition.GetComponent<Animator>().GetBool("ToLevel"));
            // The transition's LoadLevel message, followed by a frame, loads Level1.
            transition.SendMessage("LoadLevel");
            EngineHost.RunFrame();
            Assert.Equal("Level1", Application.loadedLevelName);
        }

        [Fact]
        public void TheMapsTitleHatsAndScrollingFollowTheGame()
        {
            GameControl control = World.NewGame();
            // A best score of 900 on level 1 lights two of its three hats, with red channels of 1,
            // 1 and 0.
            control.WizardLevelData[0].actucalBestlevelScore = 900;
            Scrollbar scroll = Ui("Scrollbar").AddComponent<Scrollbar>();
            LevelTitleController title = Ui("Title").AddComponent<LevelTitleController>();
            title.ScrollBarScene = scroll;
            title.TitleAnimator = title.gameObject.AddComponent<Animator>();
            title.TitleBackgroundColorAnimator = Ui("TitleBackground").AddComponent<Animator>();
            title.TitleText = title.gameObject.AddComponent<Text>();
            title.Titles = new[] { "Forest", "Mountains", "Castle" };
            HatsRewardLevelController hats = Ui("Hats").AddComponent<HatsRewardLevelController>();
            hats.LevelName = "Level1";
            hats.HatsRewardImages = Enumerable.Range(0, 3).Select(_ => Ui("Hat").AddComponent<Image>()).ToArray();
            foreach (Image hat in hats.HatsRewardImages) hat.color = new Color(0, 0, 0);
            TouchHandlerForScrolling touch = Make("Touch").AddComponent<TouchHandlerForScrolling>();
            touch.ScrollBarScene = scroll;
            AreaSlidingController area = Make("Area").AddComponent<AreaSlidingController>();
            area.Descriptions = (RectTransform)Ui("Descriptions").transform;
            area.ScrollBarForAreaSliding = scroll;
            area.maxPositionSlide = 200;
            EngineHost.RunFrame();
            Assert.Equal(new[] { 1f, 1f, 0f }, hats.HatsRewardImages.Select(h => h.color.r));

            // A 512 px leftward swipe held over 1 s moves the scroll to 0.4 and flags a title
            // change.
            EngineHost.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(-512, 0) });
            World.Run(1);
            Assert.Equal(0.4f, scroll.value, 2);
            Assert.True(title.TitleAnimator.GetBool("ChangeTitle"));
            // ChangeTitle shows Mountains, the second title.
            title.ChangeTitle();
            Assert.Equal("Mountains", title.TitleText.text);
            area.OnSlideAction();
            // The descriptions slide to the scroll value × maxPositionSlide, about 0.4 × 200 = 80.
            Assert.Equal(scroll.value * 200, area.Descriptions.localPosition.x, 3);
        }
    }
}
