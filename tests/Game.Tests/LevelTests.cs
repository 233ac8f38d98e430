/*
 * Tests level play beyond drawing: cooldown icons, the enemy's death and its tower, tower fires,
 * the camera's loss sequence, the Loader, experience and level-ups across a win and a loss, story
 * tales, gold coins and the pinch-zoom camera. Most tests start from World.Duel and one frame.
 * They then advance simulated time with World.Run and check state on the scene's controllers and
 * on GameControl. The longest test chains scenes by registering builders with EngineHost.SetLevel.
 * It then checks that GameControl, which is carried across loads, records the results and saves
 * them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DuelScene;

namespace Game.Tests
{
    public class LevelTests
    {
        [Fact]
        public void CooldownIconsTakeFreeSlotsFillDownAndFreeThem()
        {
            DuelScene scene = World.Duel();
            EngineHost.RunFrame();

            // FireBall for 2 s and MagicBarrier for 4 s take icon places 0 and 1 in creation
            // order.
            scene.PlayerCooldowns.CreateSpellOnCooldown("FireBall", 2);
            scene.PlayerCooldowns.CreateSpellOnCooldown("MagicBarrier", 4);
            SpellIconController[] icons = World.All<SpellIconController>();
            Assert.Equal(new[] { 0, 1 }, icons.Select(i => i.GetComponent<Animator>().GetInteger("Place")));
            World.Run(1);
            // At 1 s, halfway through FireBall's 2 s, its icon's second child is 50 high; the
            // trailing 0 compares with zero decimal places.
            Assert.Equal(50, ((RectTransform)icons[0].transform.GetChild(1)).sizeDelta.y, 0);
            // At 2.1 s FireBall's cooldown is over but MagicBarrier's 4 s is not, and FireBall's
            // icon plays End.
            World.Run(1.1f);
            Assert.False(scene.PlayerCooldowns.CheckIsSpellOnCooldown("FireBall"));
            Assert.True(scene.PlayerCooldowns.CheckIsSpellOnCooldown("MagicBarrier"));
            Assert.True(icons[0].GetComponent<Animator>().GetBool("End"));

            // Once FireBall's icon frees place 0, the next icon, IceRock, takes that place while
            // MagicBarrier keeps place 1.
            icons[0].SendMessage("FreePlaceForNextIcon");
            EngineHost.RunFrame();
            scene.PlayerCooldowns.CreateSpellOnCooldown("IceRock", 1);
            Assert.Equal(new[] { 1, 0 }, World.All<SpellIconController>().Select(i => i.GetComponent<Animator>().GetInteger("Place")));
        }

        [Fact]
        public void TheEnemyDyingEndsTheLevelAndItsTowerExplodesAndShatters()
        {
            DuelScene scene = World.Duel();
            EngineHost.RunFrame();

            // 60 plus 40 takes away the enemy's full 100 health.
            scene.Enemy.DamageWizard(60);
            scene.Enemy.DamageWizard(40);
            World.Run(1);

            Assert.False(scene.Control.AllowedToPlay);
            Assert.True(scene.Control.VictoryOfThePlayer);
            Assert.True(scene.Enemy.GetComponent<Animator>().GetBool("DeadOfWizard"));
            Assert.True(scene.Player.GetComponent<Animator>().GetBool("WinOfWizard"));
            GameObject win = scene.Enemy.GetComponent<HealthBarController>().endGameHandler;
            Assert.True(win.activeSelf && win.name == "WinEndGameEffect(Clone)");
            Assert.Same(World.Named("Canvas").transform, win.transform.parent);
            Assert.NotEmpty(scene.EnemyTower.GetComponentsInChildren<ExplosionController>());
            // Damage after the level has ended must not shatter the tower partially.
            scene.EnemyTower.DamageTowerWizard(10);
            Assert.Equal(0, scene.EnemyTower.TowerShatterController.shatteredPartially);

            // ShatterTower is sent to the enemy wizard, yet it is the tower's state that changes.
            scene.Enemy.SendMessage("ShatterTower");
            Assert.Equal(1, scene.EnemyTower.TowerShatterController.shattered);
            Assert.Equal(1, scene.EnemyTower.TowerShatterElements[0].shattered);
            Assert.False(scene.EnemyTower.TowerBackground.activeSelf);
            Assert.True(scene.EnemyTower.ExplosionEffectOnShatterTower.activeSelf);
        }

        [Fact]
        public void ATowerBurnsMoreAsItsDefenceFalls()
        {
            DuelScene scene = World.Duel();
            EngineHost.RunFrame();
            // Counts the fire particle effects under the enemy tower.
            int Fires() => scene.EnemyTower.GetComponentsInChildren<FireTowerParticles>().Length;

            // At cumulative damage of 30 there is no fire, at 40 and 50 one, at 70 two. Tower
            // damage also lowers the enemy's health: 100 − 70 = 30.
            scene.EnemyTower.DamageTowerWizard(30);
            Assert.Equal(0, Fires());
            scene.EnemyTower.DamageTowerWizard(10);
            Assert.Equal(1, Fires());
            scene.EnemyTower.DamageTowerWizard(10);
            Assert.Equal(1, Fires());
            scene.EnemyTower.DamageTowerWizard(20);
            Assert.Equal(2, Fires());
            Assert.Equal(30, World.Health(scene.Enemy));

            EngineHost.RunFrame();
            scene.EnemyTower.ShatterTower();
            // Shattering stops every particle system under the tower from looping.
            Assert.All(scene.EnemyTower.GetComponentsInChildren<ParticleSystem>(), p => Assert.False(p.loop));
        }

        [Fact]
        public void TheCameraEasesBackThenPlaysTheLossAndItsTransition()
        {
            DuelScene scene = World.Duel();
            AudioClip[] music = Level.Music();
            CameraEndLevelController end = Level.EndOfLevel(scene);
            EngineHost.RunFrame();
            // The camera is moved and zoomed after start so that its ease back is visible.
            scene.Camera.orthographicSize = 6;
            scene.Camera.transform.position = new Vector3(8, 3, 0);

            scene.Player.DamageWizard(100);
            World.Run(3);
            // After 3 s the size is within 0.3 of SpellFinder.cameraFactor and the position within
            // 0.3 of the origin.
            Assert.InRange(scene.Camera.orthographicSize, SpellFinder.cameraFactor - 0.3f, SpellFinder.cameraFactor + 0.3f);
            Assert.True(scene.Camera.transform.position.magnitude < 0.3f);
            Assert.False(end.CameraAnimator.enabled);
            // The camera animator turns on only after 5.1 s in total, and then plays LoseEndLevel.
            World.Run(2.1f);
            Assert.True(end.CameraAnimator.enabled);
            Assert.True(end.CameraAnimator.GetBool("LoseEndLevel"));

            end.SendMessage("TransitionToLoseEndScene");
            // The loss transition switches the music to the first ambient clip.
            Assert.Same(music[0], MainAudioController.Instance.GetComponent<AudioSource>().clip);
            Assert.True(end.TransitionAnimator.gameObject.activeSelf);
            Assert.True(end.TransitionAnimator.GetBool("ToLoseScene"));
        }

        [Fact]
        public void TheLoaderRecordsTimeAndPointsAndLoadsItsScene()
        {
            DuelScene scene = World.Duel();
            Level.Music();
            Loader loader = Make("Loader").AddComponent<Loader>();
            loader.scene = "LoseScene";
            EngineHost.RunFrame();
            // One FireBall is cast so that ActualExperience has a known 100.
            scene.CastSpell("FireBall", scene.Enemy.transform.position);

            World.Run(15);

            // After 15 s the Loader has loaded LoseScene. GameControl is still the same instance,
            // while the duel's player is gone.
            Assert.Equal("LoseScene", Application.loadedLevelName);
            Assert.Equal(100, scene.Control.ActualExperience);
            Assert.True(scene.Control.GetTimePassedOfActualLevel() > 15);
            Assert.True(scene.Control == GameControl.instance);
            Assert.True(scene.Player == null);
        }

        [Fact]
        public void AWinIsRecordedLevelsTheWizardUpAndOpensTheNextLevelWhileALossOnlyAddsExperience()
        {
            World.Reset();
            DuelScene scene = Level.Level1WithItsEnd();
            GameControl control = scene.Control;
            Level.Music();
            // Registers what each scene name builds when loaded. The Level1 builder reassigns
            // scene, so the later lines drive the reloaded duel.
            EngineHost.SetLevel("EndLevel", Level.AfterLevel);
            EngineHost.SetLevel("ChoiceLevel", () => MenuTests.Map());
            EngineHost.SetLevel("Level1", () => scene = Level.Level1WithItsEnd());
            // Level 4 with 1700 experience: the win's 115 points give 1815, which the asserts
            // expect as level 5 with one spell point.
            control.WizardLevel = 4;
            control.Experience = 1700;
            EngineHost.RunFrame();

            scene.CastSpell("FireBall", scene.Enemy.transform.position);
            // The hit and the 85 damage finish the enemy; the level's points come to 115.
            Hit(World.All<FireBallController>().Single().gameObject, scene.Enemy.gameObject);
            scene.Enemy.DamageWizard(85);
            // By 16 s the end sequence has loaded EndLevel, whose texts show the time, the points
            // and the new best score.
            World.Run(16);
            EndLevelController end = World.All<EndLevelController>().Single();
            Assert.Equal(((int)control.GetTimePassedOfActualLevel()).ToString(), end.LevelTimeText.text);
            Assert.Equal(new[] { "115", "115" }, new[] { end.LevelPointsText.text, end.BestScoreText.text });
            Assert.Equal(115, control.WizardLevelData[0].actucalBestlevelScore);
            Assert.Equal((1815, 5, 1), (control.Experience, control.WizardLevel, control.WizardSpellPoints));
            Assert.True(end.LevelUpNotification.activeSelf);

            // Going to the map marks level 1 complete; walking the path step and activating the
            // second button makes level 2 available.
            World.All<ButtonPauseController>().Single().LoadChoiceLevelScene();
            World.Run(0.1f);
            LevelActivator map = World.All<LevelActivator>().Single();
            Assert.True(control.WizardLevelData[0].isComplete);
            World.All<PathTriangleStepController>().Single().NextStep();
            map.ButtonsControllers[1].SetActiveLevel();
            Assert.True(control.WizardLevelData[1].available);

            Application.LoadLevel("Level1");
            World.Run(0.1f);
            // The second cast waits 3 s for FireBall's cooldown, which gives 200 points before the
            // player is killed.
            scene.CastSpell("FireBall", scene.Enemy.transform.position);
            World.Run(3);
            scene.CastSpell("FireBall", scene.Enemy.transform.position);
            scene.Player.DamageWizard(100);
            World.Run(16);
            end = World.All<EndLevelController>().Single();
            // The loss shows its 200 points but leaves the best score at 115. It clears
            // LevelComplete and adds 200 experience: 1815 + 200 = 2015, still level 5.
            Assert.Equal(new[] { "200", "115" }, new[] { end.LevelPointsText.text, end.BestScoreText.text });
            Assert.False(control.LevelComplete);
            Assert.Equal((2015, 5, 1), (control.Experience, control.WizardLevel, control.WizardSpellPoints));
            Assert.False(end.LevelUpNotification.activeSelf);
            // After an engine reset, a fresh GameControl reads back the saved 2015.
            EngineHost.Reset();
            Assert.Equal(2015, World.AddGameControl().Experience);
        }

        [Fact]
        public void OneLevelsPointsMayRaiseSeveralWizardLevelsUpToTheLast()
        {
            GameControl control = World.NewGame();
            // Level 19 with 24000 experience plus 1000 from this level is expected to give 25000,
            // level 21 and two spell points, so one level's points raise two levels.
            control.WizardLevel = 19;
            control.Experience = 24000;
            control.ActualExperience = 1000;
            // The EndLevelController built by AfterLevel applies the experience on the first
            // frame.
            Level.AfterLevel();

            EngineHost.RunFrame();

            Assert.Equal((25000, 21, 2), (control.Experience, control.WizardLevel, control.WizardSpellPoints));
        }

        [Fact]
        public void TheTaleComesAfterTheEnemyDiesPausesAndIsShownOnce()
        {
            DuelScene scene = World.Duel();
            GameObject tale = Level.Tale(2);
            StoryTaleActivator activator = Make("TaleActivator").AddComponent<StoryTaleActivator>();
            activator.healthBarEnemy = scene.Enemy.GetComponent<HealthBarController>();
            activator.StoryTale = tale;
            EngineHost.RunFrame();

            scene.Enemy.DamageWizard(100);
            // The tale is still hidden 10.5 s after the death and shown by 11.5 s; its activator
            // is then destroyed.
            World.Run(10.5f);
            Assert.False(tale.activeSelf);
            World.Run(1);
            Assert.True(tale.activeSelf);
            Assert.True(activator == null);

            tale.SendMessage("PauseGame");
            // Pausing sets the time scale to 0.0001 and the tale's animator speed to 10000, so
            // 0.0001 × 10000 keeps the tale at normal pace.
            Assert.Equal(0.0001f, Time.timeScale);
            Assert.Equal(10000, tale.GetComponent<Animator>().speed);
            tale.SendMessage("UnPauseGame");
            tale.SendMessage("SkipTale");
            Assert.True(tale.GetComponent<Animator>().GetBool("Skip"));
            // After DestroyObject and one frame, time runs at 1 again, the tale is gone and
            // TaleShowed[2] records it.
            tale.SendMessage("DestroyObject");
            EngineHost.RunFrame();
            Assert.Equal(1, Time.timeScale);
            Assert.True(tale == null);
            Assert.True(scene.Control.TaleShowed[2]);

            // A second tale 2 destroys itself within a frame of being activated, because that tale
            // was already shown.
            GameObject again = Level.Tale(2);
            again.SetActive(true);
            EngineHost.RunFrame();
            Assert.True(again == null);
        }

        [Fact]
        public void ACoinHitByThePlayersSpellIsWonAtTheEndOfTheLevelAndGoneAfter()
        {
            DuelScene scene = World.Duel();
            CameraEndLevelController end = Level.EndOfLevel(scene);
            GoldCoinController coin = Level.Coin(end, 1);
            EngineHost.RunFrame();
            GameObject enemySpell = Make("FireBall(Clone)");
            // A negative x scale makes this FireBall the enemy's, and the coin must not react to
            // it.
            enemySpell.transform.localScale = new Vector3(-1, 1, 1);
            coin.SendMessage("OnTriggerEnter2D", enemySpell.AddComponent<BoxCollider2D>());
            Assert.False(coin.GetComponent<Animator>().GetBool("GoldGained"));

            // A FireBall clone with the default scale wins the coin.
            coin.SendMessage("OnTriggerEnter2D", Make("FireBall(Clone)").AddComponent<BoxCollider2D>());
            Assert.True(coin.GetComponent<Animator>().GetBool("GoldGained"));
            coin.SendMessage("ActivateEffect");
            coin.SendMessage("DestroyObject");
            // After 1.1 s the coin is destroyed and the gold counter shows 1.
            World.Run(1.1f);
            Assert.True(coin == null);
            Assert.Equal("1", end.GuiGoldCounterIndex.GetComponent<Text>().text);

            // The end effect moves the in-level gold into WizardGold and saves
            // playerWizardData.dat.
            end.SendMessage("StartEndLevelEffect");
            Assert.Equal(1, scene.Control.WizardGold);
            Assert.Equal(0, scene.Control.InLevelWizardGold);
            Assert.True(File.Exists(Application.persistentDataPath + "/playerWizardData.dat"));
            // Level1 is reloaded with a coin of the same index 1; two frames later no coin
            // remains, since that gold is already won.
            EngineHost.SetLevel("Level1", () => Level.Coin(Level.EndOfLevel(DuelScene.Build()), 1));
            Application.LoadLevel("Level1");
            EngineHost.RunFrame();
            EngineHost.RunFrame();
            Assert.Empty(World.All<GoldCoinController>());
        }
    
        /// <summary>
        /// A moved touch at a fixed height of 360 with the given delta; x sets where each finger
        /// sits for the pinch.
        /// </summary>
        private static Touch Moving(float x, float dx, float dy = 0) =>
            new Touch { phase = TouchPhase.Moved, position = new Vector2(x, 360), deltaPosition = new Vector2(dx, dy) };

        [Fact]
        public void TheCameraZoomsAndDragsWithinItsBoundsOnlyWhilePlaying()
        {
            DuelScene scene = World.Duel();
            PinchZoom zoom = scene.Camera.gameObject.AddComponent<PinchZoom>();
            EngineHost.RunFrame();
            Transform camera = scene.Camera.transform;

            // Fingers spreading by 50 px each take the size to 7.55, and a second spread to 5; a
            // 500 px pinch inward brings it to 20.
            EngineHost.SetTouches(Moving(600, -50), Moving(700, 50));
            EngineHost.RunFrame();
            Assert.Equal(7.55f, scene.Camera.orthographicSize, 3);
            EngineHost.SetTouches(Moving(600, -50), Moving(700, 50));
            EngineHost.RunFrame();
            Assert.Equal(5, scene.Camera.orthographicSize);
            EngineHost.SetTouches(Moving(0, 500), Moving(1000, -500));
            EngineHost.RunFrame();
            Assert.Equal(20, scene.Camera.orthographicSize);

            // With one touch the camera drags: dx −100 and dy 50 move it to x 6 and y −3, and dx
            // −500 stops x at 16 rather than 36.
            EngineHost.SetTouches(Moving(600, -100, 50));
            EngineHost.RunFrame();
            Assert.Equal(new Vector3(6, -3, 0), camera.position);
            EngineHost.SetTouches(Moving(600, -500));
            EngineHost.RunFrame();
            Assert.Equal(16, camera.position.x);

            // After a three-touch frame, a single drag leaves x at 16.
            EngineHost.SetTouches(Moving(600, 0), Moving(600, 0), Moving(600, 0));
            EngineHost.RunFrame();
            EngineHost.SetTouches(Moving(600, 100));
            EngineHost.RunFrame();
            Assert.Equal(16, camera.position.x);
            // With AllowedToPlay false, a pinch leaves the size at 20.
            scene.Control.AllowedToPlay = false;
            EngineHost.SetTouches(Moving(600, -50), Moving(700, 50));
            EngineHost.RunFrame();
            Assert.Equal(20, scene.Camera.orthographicSize);
        }
    }
}
