/*
 * Plays each spell in a duel built by World.Duel and checks its effect on health, points and spell
 * objects. The Spells helpers add a spell's setup to the scene, GetSpellData sets its level, and
 * each test runs a frame before casting. Collisions, animation events and time are driven by hand
 * with Hit, SendMessage, Tap and World.Run. World.Health and World.All then report health and the
 * spell objects that remain.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static DuelScene;

namespace Game.Tests
{
    public class SpellTests
    {
        [Fact]
        public void AFireBallHitsTheEnemyForDamageAndPoints()
        {
            DuelScene scene = World.Duel();
            EngineHost.RunFrame();

            // One FireBall hit takes the enemy to 85 health and earns 115 points, and the ball is
            // gone after 3.1 seconds of run time.
            scene.CastSpell("FireBall", scene.Enemy.transform.position);
            FireBallController ball = World.All<FireBallController>().Single();
            // The ball flies toward the enemy with positive x velocity.
            Assert.True(ball.GetComponent<Rigidbody2D>().velocity.x > 0);
            Hit(ball.gameObject, scene.Enemy.gameObject);

            Assert.Equal(85, World.Health(scene.Enemy));
            Assert.Equal(115, scene.Points.GetEarnedPoints());
            World.Run(3.1f);
            Assert.Empty(World.All<FireBallController>());
        }

        [Fact]
        public void FireBallsOfLevelThreeFlyOneAfterAnother()
        {
            DuelScene scene = World.Duel();
            scene.Control.GetSpellData("FireBall").spellLevel = 3;
            EngineHost.RunFrame();
            Vector3 target = scene.Enemy.transform.position;

            scene.CastSpell("FireBall", target);
            // The balls are sorted by GetSpellLevel into 1, 2 and 3. A tap right after casting
            // leaves ball 2 still, while taps 0.4 seconds apart launch ball 2 and then ball 3, one
            // per tap.
            FireBallController[] balls = World.All<FireBallController>().OrderBy(b => b.GetSpellLevel()).ToArray();
            Assert.Equal(new[] { 1, 2, 3 }, balls.Select(b => b.GetSpellLevel()));
            scene.Tap(target);
            Assert.Equal(Vector2.zero, balls[1].rigidbody2D.velocity);

            World.Run(0.4f);
            scene.Tap(target);
            Assert.NotEqual(Vector2.zero, balls[1].rigidbody2D.velocity);
            Assert.Equal(Vector2.zero, balls[2].rigidbody2D.velocity);

            World.Run(0.4f);
            scene.Tap(target);
            Assert.NotEqual(Vector2.zero, balls[2].rigidbody2D.velocity);
        }
    
        [Fact]
        public void AThunderBoltJumpsToTheNextEnemyInRangeUntilItsJumpsRunOut()
        {
            DuelScene scene = World.Duel();
            Spells.ThunderBolt(scene);
            scene.Control.GetSpellData("ThunderBolt").spellLevel = 2;
            EngineHost.RunFrame();

            scene.CastSpell("ThunderBolt", scene.Enemy.transform.position);
            ThunderBoltController bolt = World.All<ThunderBoltController>().Single();
            // After the hit the bolt turns kinematic. JumpToNextGameObject, sent to its first
            // child, makes it ignore the enemy it just hit and head right and down toward the
            // enemy tower.
            Hit(bolt.gameObject, scene.Enemy.gameObject);
            Assert.True(bolt.GetComponent<Rigidbody2D>().isKinematic);
            bolt.transform.GetChild(0).SendMessage("JumpToNextGameObject");
            Assert.True(Physics2D.GetIgnoreCollision(bolt.collider2D, scene.Enemy.collider2D));
            Vector2 towardTower = bolt.rigidbody2D.velocity;
            Assert.True(towardTower.x > 0 && towardTower.y < 0);
            // At level 2 the jump after the tower hit ends the bolt, and the enemy is left at 80
            // health.
            Hit(bolt.gameObject, scene.EnemyTower.gameObject);
            bolt.transform.GetChild(0).SendMessage("JumpToNextGameObject");
            EngineHost.RunFrame();

            Assert.Equal(80, World.Health(scene.Enemy));
            Assert.Empty(World.All<ThunderBoltController>());
        }

        [Fact]
        public void AThunderBoltEndsOnTheGround()
        {
            DuelScene scene = World.Duel();
            Spells.ThunderBolt(scene);
            scene.Control.GetSpellData("ThunderBolt").spellLevel = 3;
            EngineHost.RunFrame();
            // The ground is placed at y = -4. A bolt that hits it is gone after its next jump,
            // even at level 3.
            GameObject ground = Spells.Ground(scene, new Vector3(0, -4, 0));

            scene.CastSpell("ThunderBolt", scene.Enemy.transform.position);
            ThunderBoltController bolt = World.All<ThunderBoltController>().Single();
            Hit(bolt.gameObject, ground);
            bolt.transform.GetChild(0).SendMessage("JumpToNextGameObject");
            EngineHost.RunFrame();

            Assert.Empty(World.All<ThunderBoltController>());
        }
    
        [Fact]
        public void AnIceRockDamagesItsAreaOnceAndGrowsWithItsLevel()
        {
            DuelScene scene = World.Duel();
            Spells.IceRock(scene);
            scene.Control.GetSpellData("IceRock").spellLevel = 2;
            EngineHost.RunFrame();

            scene.CastSpell("IceRock", scene.Enemy.transform.position);
            IceRockController rock = World.All<IceRockController>().Single();
            // Level 2 scales the rock to 1.25 and launches it at speed 44.
            Assert.Equal(1.25f, rock.transform.localScale.x);
            Assert.Equal(44f, rock.rigidbody2D.velocity.magnitude, 3);
            Hit(rock.gameObject, scene.Enemy.gameObject);
            // The second hit on the same enemy adds no damage: the enemy ends at 50, and the
            // caster keeps 100.
            Hit(rock.gameObject, scene.Enemy.gameObject);

            Assert.Equal(50, World.Health(scene.Enemy));
            Assert.Equal(100, World.Health(scene.Player));
            World.Run(3.1f);
            Assert.Empty(World.All<IceRockController>());
        }

        [Fact]
        public void ArcaneShotsFireMoreBoltsByLevelEachWeaker()
        {
            DuelScene scene = World.Duel();
            Spells.ArcaneShots(scene);
            scene.Control.GetSpellData("ArcaneShots").spellLevel = 2;
            EngineHost.RunFrame();

            scene.CastSpell("ArcaneShots", scene.Enemy.transform.position);
            // Four seconds is long enough for every bolt to fire and for the spell animator to be
            // set to End.
            World.Run(4);

            ArcaneSingleShotController[] bolts = World.All<ArcaneSingleShotController>();
            // Level 2 fires 10 bolts. In the order World.All returns them their speeds never rise,
            // and the first is strictly faster than the last.
            Assert.Equal(10, bolts.Length);
            float[] speeds = bolts.Select(b => b.rigidbody2D.velocity.magnitude).ToArray();
            Assert.Equal(speeds.OrderByDescending(v => v), speeds);
            Assert.True(speeds[0] > speeds[9]);
            Assert.True(World.All<ArcaneShotsController>().Single().SpellAnimator.GetBool("End"));
            Hit(bolts[0].gameObject, scene.Enemy.gameObject);
            // The first, fastest bolt takes the enemy to 93.
            Assert.Equal(93, World.Health(scene.Enemy));
        }

        [Fact]
        public void AStoneDropsAtTheClampedPointHitsByFallSpeedAndBreaks()
        {
            DuelScene scene = World.Duel();
            Spells.SummonStone(scene);
            scene.Control.GetSpellData("SummonStone").spellLevel = 1;
            EngineHost.RunFrame();

            scene.CastSpell("SummonStone", scene.Enemy.transform.position);
            SummonStoneController stone = World.All<SummonStoneController>().Single();
            GameObject look = stone.transform.GetChild(0).gameObject;
            // Both animation events are sent by hand: the first places the stone and the second
            // releases it as a non-kinematic body. The cast point is clamped so that the stone
            // ends at x = -2.
            look.SendMessage("SummonStoneOnChosenPlace");
            look.SendMessage("DropTheStone");
            Assert.Equal(-2f, stone.transform.position.x, 3);
            Assert.False(stone.rigidbody2D.isKinematic);

            // The fall speed of 4 sets the damage. After three enemy hits and one tower hit the
            // enemy is at 20, the collider is off and the sprite has shattered once.
            stone.rigidbody2D.velocity = new Vector2(0, -4);
            for (int hit = 0; hit < 4; hit++)
                Hit(stone.gameObject, hit < 3 ? scene.Enemy.gameObject : scene.EnemyTower.gameObject);

            Assert.Equal(20, World.Health(scene.Enemy));
            Assert.False(stone.collider2D.enabled);
            Assert.Equal(1, look.GetComponent<SpriteShatter.Shatter>().shattered);
            World.Run(3.1f);
            Assert.Empty(World.All<SummonStoneController>());
        }
    
        [Fact]
        public void AnImpHopsAttacksWhatItSpotsAndDies()
        {
            DuelScene scene = World.Duel();
            Spells.SummonImp(scene);
            scene.Control.GetSpellData("SummonImp").spellLevel = 2;
            EngineHost.RunFrame();

            scene.CastSpell("SummonImp", scene.Enemy.transform.position);
            SummonImpController imp = World.All<SummonImpController>().Single();
            // A level-2 imp is tinted with this exact color.
            Assert.Equal((Color)new Color32(186, 73, 0, 255), imp.spriteRenderer.color);
            Spells.Ground(scene, imp.GroundCheckPosition.position);
            scene.Control.GameSettings.soundFx = 0.5f;
            // PlayAudioWithChance is called 100 times so that a play is very likely. The played
            // sound takes the soundFx volume of 0.5.
            for (int i = 0; i < 100; i++) imp.ImpEventHandler.PlayAudioWithChance(0);
            Assert.Equal(0.5f, imp.ImpEventHandler.GetComponent<AudioSource>().volume);
            // On the ground for 2.3 seconds, the imp starts moving with velocity (3.5, 6).
            World.Run(2.3f);
            Assert.True(imp.impAnimator.GetBool("IsMoving"));
            Assert.Equal(new Vector2(3.5f, 6), imp.rigidbody2D.velocity);

            // With the tower in its trigger, the imp attacks after another 2.3 seconds.
            // EndAttacking fires one CreatureFireBallController shot, which takes the enemy to 95.
            imp.SendMessage("OnTriggerStay2D", scene.EnemyTower.collider2D);
            World.Run(2.3f);
            Assert.True(imp.impAnimator.GetBool("IsAttacking"));
            imp.impAnimator.SendMessage("EndAttacking");
            CreatureFireBallController shot = World.All<CreatureFireBallController>().Single();
            Hit(shot.gameObject, scene.EnemyTower.gameObject);
            Assert.Equal(95, World.Health(scene.Enemy));

            // The imp survives one enemy fireball and is marked dead by the second. Its object is
            // removed only after DestroyObject and a frame.
            Hit(Spells.EnemyFireBall(scene), imp.gameObject);
            Assert.False(imp.impAnimator.GetBool("dead"));
            Hit(Spells.EnemyFireBall(scene), imp.gameObject);
            Assert.True(imp.impAnimator.GetBool("dead"));
            imp.impAnimator.SendMessage("DestroyObject");
            EngineHost.RunFrame();
            Assert.Empty(World.All<SummonImpController>());
        }

        [Fact]
        public void AnImpLordAttacksTheEnemyAndHealsItsWizard()
        {
            DuelScene scene = World.Duel();
            Spells.SummonImp(scene);
            Spells.ImpLord(scene);
            scene.Control.GetSpellData("SummonImp").spellLevel = 1;
            scene.Control.GetSpellData("ImpLord").spellLevel = 1;
            EngineHost.RunFrame();
            scene.CastSpell("SummonImp", scene.Enemy.transform.position);
            SummonImpController imp = World.All<SummonImpController>().Single();
            Spells.Ground(scene, imp.GroundCheckPosition.position);

            scene.CastSpell("ImpLord", imp.transform.position);
            ImpLordController lord = World.All<ImpLordController>().Single();
            // CastSpellOnChosenPlace makes the imp an imp lord and parents the lord under the
            // imp's fourth child.
            lord.GetComponentsInChildren<ImpLordAnimatorEventHandler>()[0].SendMessage("CastSpellOnChosenPlace");
            Assert.True(imp.IsImpLord());
            Assert.Same(imp.transform.GetChild(3), lord.transform.parent);

            // After 6.1 seconds the imp lord is set to attack. Its magic attack flies right and
            // takes the enemy to 90.
            World.Run(6.1f);
            Assert.True(imp.impAnimator.GetBool("ImpLordAttack"));
            imp.impAnimator.SendMessage("ImpLordAttack");
            ImpLordMagicAttackController attack = World.All<ImpLordMagicAttackController>().Single();
            Assert.True(attack.rigidbody2D.velocity.x > 0);
            Hit(attack.gameObject, scene.Enemy.gameObject);
            Assert.Equal(90, World.Health(scene.Enemy));

            // The wizard is damaged first so that the heal has room to show, and the player is
            // expected at 75 after one ImpLordHeal.
            scene.Player.DamageWizard(40);
            imp.impAnimator.SendMessage("ImpLordHeal");
            EngineHost.RunFrame();
            Assert.Equal(75, World.Health(scene.Player));
        }

        [Fact]
        public void AForceFieldLiftsBodiesAndEndsAfterItsTime()
        {
            DuelScene scene = World.Duel();
            Spells.ForceField(scene);
            scene.Control.GetSpellData("ForceField").spellLevel = 2;
            EngineHost.RunFrame();

            // The cast point x = 20 is clamped to 9, and level 2 scales the field to 1.25.
            scene.CastSpell("ForceField", new Vector3(20, -3, 0));
            ForceFieldController field = World.All<ForceFieldController>().Single();
            field.GetComponentsInChildren<ForceFieldAnimatorEventHandler>()[0].SendMessage("CastOnChosenPlace");
            Assert.Equal(9f, field.transform.position.x, 3);
            Assert.Equal(1.25f, field.transform.localScale.x);
            GameObject rock = Make("Rock");
            rock.AddComponent<Rigidbody2D>();
            // A body that enters the field and stays for three steps ends with an upward velocity
            // of 9.
            field.SendMessage("OnTriggerEnter2D", rock.AddComponent<BoxCollider2D>());
            for (int step = 0; step < 3; step++)
                field.SendMessage("OnTriggerStay2D", rock.collider2D);
            Assert.Equal(9f, rock.rigidbody2D.velocity.y);

            // At level 2 the field sets EndSpell after 12.5 seconds but by 13.1 seconds.
            World.Run(12.5f);
            Assert.False(field.SpellAnimator.GetBool("EndSpell"));
            World.Run(0.6f);
            Assert.True(field.SpellAnimator.GetBool("EndSpell"));
        }

        [Fact]
        public void FireTrapsComeByLevelAndBurnEverySecond()
        {
            DuelScene scene = World.Duel();
            Spells.FireTrap(scene);
            scene.Control.GetSpellData("FireTrap").spellLevel = 2;
            EngineHost.RunFrame();

            scene.CastSpell("FireTrap", scene.Enemy.transform.position);
            FireTrapController trap = World.All<FireTrapController>().Single();
            GameObject events = trap.GetComponentsInChildren<FireTrapAnimatorEventHandler>()[0].gameObject;
            // CastOnTarget moves the trap caster to x = 1. At level 2, ThrowTraps then throws
            // three traps, the first to the left and the last to the right.
            events.SendMessage("CastOnTarget");
            Assert.Equal(1f, trap.transform.position.x, 3);
            events.SendMessage("ThrowTraps");
            FireTrapSingleController[] traps = World.All<FireTrapSingleController>();
            Assert.Equal(3, traps.Length);
            Assert.True(traps[0].rigidbody2D.velocity.x < 0 && traps[2].rigidbody2D.velocity.x > 0);

            // With a trap moved onto the enemy, each second burns 10 health and earns 10 points:
            // 90 after 1.1 seconds, 80 after 2.1 seconds and 20 points in all.
            traps[1].transform.position = scene.Enemy.transform.position;
            int points = scene.Points.GetEarnedPoints();
            World.Run(1.1f);
            Assert.Equal(90, World.Health(scene.Enemy));
            World.Run(1);
            Assert.Equal(80, World.Health(scene.Enemy));
            Assert.Equal(points + 20, scene.Points.GetEarnedPoints());
        }

        [Fact]
        public void TheBarrierButtonComesForAnEnemySpellAndTheBarrierAbsorbsHits()
        {
            DuelScene scene = World.Duel();
            EngineHost.RunFrame();
            // An enemy fireball placed near the player at (0, -3) makes the barrier button appear
            // within a frame.
            GameObject first = Spells.EnemyFireBall(scene);
            first.transform.position = new Vector3(0, -3, 0);
            EngineHost.RunFrame();
            Assert.True(scene.Player.buttonMagicBarier.activeSelf);

            // Casting hides the button and puts MagicBarrier on cooldown. The barrier absorbs the
            // first hit and turns its collider off after the second, and the player keeps 100
            // health.
            scene.Player.CastMagicBarier();
            MagicBarrierController barrier = World.All<MagicBarrierController>().Single();
            Assert.False(scene.Player.buttonMagicBarier.activeSelf);
            Assert.True(scene.PlayerCooldowns.CheckIsSpellOnCooldown("MagicBarrier"));
            Hit(first, barrier.gameObject);
            EngineHost.RunFrame();
            Assert.True(barrier.collider2D.enabled);
            Hit(Spells.EnemyFireBall(scene), barrier.gameObject);
            EngineHost.RunFrame();

            Assert.False(barrier.collider2D.enabled);
            Assert.Equal(100, World.Health(scene.Player));
            // Once broken, the barrier is gone 1.1 seconds later.
            World.Run(1.1f);
            Assert.Empty(World.All<MagicBarrierController>());
        }

        [Fact]
        public void TheBarrierEndsWhenItsTimeRunsOut()
        {
            DuelScene scene = World.Duel();
            EngineHost.RunFrame();
            scene.Player.CastMagicBarier();
            MagicBarrierController barrier = World.All<MagicBarrierController>().Single();

            // An unhit barrier keeps its collider for at least 4.9 seconds and has started its
            // endCasting animation by 5.1.
            World.Run(4.9f);
            Assert.True(barrier.collider2D.enabled);
            World.Run(0.2f);
            Assert.True(barrier.magicBarierAnimator.GetBool("endCasting"));
        }

        [Fact]
        public void SpellFactoryBuildsATreeWithOnlyFireBallUnlocked()
        {
            // prepareSpells needs no scene. Only FireBall starts above level 0, and MagicBarrier
            // needs 1, 8 and 10 experience for its next levels.
            WizardSpellData[] tree = SpellFactory.prepareSpells();

            Assert.Equal(new[] { "FireBall" }, tree.Where(s => s.spellLevel > 0).Select(s => s.spellName));
            Assert.Equal(new[] { 1, 8, 10 }, tree.Single(s => s.spellName == "MagicBarrier").requiredExperienceToNextLevel);
        }
    }
}
