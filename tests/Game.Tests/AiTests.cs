/*
 * Tests of the enemy AIController: which spells it picks for each tactic, failed casts, aiming,
 * raising its barrier, helping a trapped imp and reacting to a danger zone. Each test builds a
 * duel through EnemyWith, changes AI fields, then drives time with EngineHost.RunFrame or
 * World.Run. Collisions and animation events are delivered by hand with SendMessage, because the
 * physics and animation here do not raise them. Helpers such as Make, Layer and SpellData come
 * from DuelScene through the static import.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static DuelScene;

namespace Game.Tests
{
    public class AiTests
    {
        /// <summary>
        /// Gives the enemy exactly the named spells, all made by SpellData with the same 3 and 5.
        /// It sets the failure chance to 0, so a cast fails only where a test raises it. It runs
        /// one frame so the scene's components have started before the test changes or asserts
        /// anything.
        /// </summary>
        private static DuelScene EnemyWith(params string[] spells)
        {
            DuelScene scene = World.Duel();
            scene.Ai.EnemyWizardAvailableSpell = spells.Select(s => SpellData(s, 3, 5)).ToArray();
            scene.Ai.chanceToFailedCasting = 0;
            EngineHost.RunFrame();
            return scene;
        }

        /// <summary>
        /// Calls GetSpell 40 times and keeps the distinct answers in sorted order, so a random
        /// choice among several spells is very likely to show its full set. OrderBy puts null
        /// before any string, which is why the expected arrays below start with null.
        /// </summary>
        private static string[] Picks(AIController ai) => Enumerable.Range(0, 40).Select(_ => ai.GetSpell()).Distinct().OrderBy(s => s).ToArray();

        [Fact]
        public void TheEnemyPicksItsSpellsByTactic()
        {
            DuelScene scene = EnemyWith("FireBall", "MagicBarrier", "SummonImp", "IceRock", "ImpLord");

            scene.Ai.SetAITactics(AITactics.ONLY_CASTING);
            Assert.Equal(new[] { "FireBall" }, Picks(scene.Ai));
            scene.Ai.SetAITactics(AITactics.NEAR_DANGER);
            Assert.Equal(new[] { "FireBall", "IceRock", "SummonImp" }, Picks(scene.Ai));
            scene.Ai.SetAITactics(AITactics.ONLY_SUMMONING);
            Assert.Equal(new[] { null, "SummonImp" }, Picks(scene.Ai));
            // A lord made from the enemy's own SummonImp prefab does not make ImpLord a pick; only
            // after an object tagged EnemyImp exists does ImpLord appear.
            GameObject prefab = Spells.SummonImp(scene);
            prefab.GetComponent<SummonImpController>().prepareSpell(prefab, scene.Enemy.GetWizard()).GetComponent<SummonImpController>().ChangeImpIntoLord(1);
            Assert.Equal(new[] { null, "SummonImp" }, Picks(scene.Ai));
            Make("Imp").tag = "EnemyImp";
            Assert.Equal(new[] { "ImpLord", "SummonImp" }, Picks(scene.Ai));
        }

        [Fact]
        public void TheEnemyFailsCastsByChanceAndShowsIt()
        {
            DuelScene scene = EnemyWith("FireBall");
            scene.Ai.chanceToPrepareSpell = 0;
            // With the failure chance at 1, the cast made within the half second is expected to
            // fail: the failure text is spawned and no fireball is.
            scene.Ai.chanceToFailedCasting = 1;

            World.Run(0.5f);

            Assert.NotNull(World.Named("FailedText(Clone)"));
            Assert.Empty(World.All<FireBallController>());
        }

        [Fact]
        public void TheEnemyCastsAtItsTarget()
        {
            DuelScene scene = EnemyWith("FireBall");
            scene.Ai.chanceToPrepareSpell = 0;
            scene.Ai.inaccuracyWhileAiming = 0;
            Animator animator = scene.Enemy.GetComponent<Animator>();

            while (!animator.GetBool("throw")) EngineHost.RunFrame();
            scene.Enemy.SendMessage("ThrowSpell");

            FireBallController ball = World.All<FireBallController>().Single();
            Assert.True(scene.EnemyCooldowns.CheckIsSpellOnCooldown("FireBall"));
            // With zero inaccuracy the fireball is flipped to negative x scale and flies left with
            // a vertical speed under 1, so the enemy aims almost level at a target on its left.
            Assert.True(ball.transform.localScale.x < 0);
            Vector2 velocity = ball.rigidbody2D.velocity;
            Assert.True(velocity.x < 0 && Mathf.Abs(velocity.y) < 1);
        }

        [Fact]
        public void EachSpellHasItsOwnTarget()
        {
            DuelScene scene = EnemyWith("FireBall", "SummonImp");
            scene.Ai.inaccuracyWhileAiming = 0;
            Vector3 player = World.Named("WizardPlayer").transform.position;

            // ThunderBolt is not among the enemy's spells, yet its target is still the player.
            // FireBall aims at the first cast point, and SummonStone aims at a point on y = -3
            // with |x| at most 10.
            Assert.Equal(player, scene.Ai.GetTargetVector("ThunderBolt"));
            Assert.Equal(scene.Ai.pointsToCast[0].position, scene.Ai.GetTargetVector("FireBall"));
            Vector3 stone = scene.Ai.GetTargetVector("SummonStone");
            Assert.True(Mathf.Abs(stone.x) <= 10 && stone.y == -3);
            GameObject prefab = Spells.SummonImp(scene);
            GameObject lord = prefab.GetComponent<SummonImpController>().prepareSpell(prefab, scene.Enemy.GetWizard());
            lord.GetComponent<SummonImpController>().ChangeImpIntoLord(1);
            // The first imp was turned into the lord; this second, plain imp is moved to (4, -2).
            // ImpLord's target is then (6, -2), which is 2 units further along x.
            GameObject imp = prefab.GetComponent<SummonImpController>().prepareSpell(prefab, scene.Enemy.GetWizard());
            imp.transform.position = new Vector3(4, -2, 0);
            Assert.Equal(new Vector3(6, -2, 0), scene.Ai.GetTargetVector("ImpLord"));
        }

        [Fact]
        public void TheEnemyRaisesItsBarrierAgainstASpellFacingIt()
        {
            DuelScene scene = EnemyWith("FireBall", "MagicBarrier");
            scene.CastSpell("FireBall", scene.Enemy.transform.position);
            FireBallController ball = World.All<FireBallController>().Single();

            // The player's fireball is placed 4 units left of the enemy. Within 0.2 s the AI is
            // expected to raise one barrier, set the block flag and put MagicBarrier on cooldown.
            ball.transform.position = scene.Enemy.transform.position - new Vector3(4, 0, 0);
            World.Run(0.2f);

            Assert.Single(World.All<MagicBarrierController>());
            Assert.True(scene.Enemy.GetComponent<Animator>().GetBool("MagicBarierBlock"));
            Assert.True(scene.EnemyCooldowns.CheckIsSpellOnCooldown("MagicBarrier"));
        }

        [Fact]
        public void AnEnemyImpAtAnActiveTrapAsksForItsCounterSpell()
        {
            DuelScene scene = EnemyWith("SummonImp", "ForceField");
            GameObject prefab = Spells.SummonImp(scene);
            GameObject imp = prefab.GetComponent<SummonImpController>().prepareSpell(prefab, scene.Enemy.GetWizard());
            SummonImpController controller = imp.GetComponent<SummonImpController>();
            // Ground is placed under the imp's ground check point so the imp stands on it.
            Spells.Ground(scene, controller.GroundCheckPosition.position);
            GameObject trap = Make("Trap");
            trap.layer = Layer("TrapLayer");
            trap.AddComponent<BoxCollider2D>();
            trap.AddComponent<TrapController>().spellToAvoidTrap = "ForceField";
            // The overlap queries compare positions only, so the trap is put exactly on the imp's
            // checkTrap point to be found there.
            trap.transform.position = controller.checkTrap.position;

            World.Run(3.1f);

            // After 3.1 s the imp has stopped at the trap and the tactic has turned to
            // HELP_MINIONS. Asking for a spell gives the trap's counter spell, and asking for its
            // target gives the trap's position. That request is also what returns the tactic to
            // CASTING_AND_SUMMONING.
            Assert.Equal(AITactics.HELP_MINIONS, scene.Ai.aiTactics);
            Assert.Equal(Vector2.zero, imp.GetComponent<Rigidbody2D>().velocity);
            Assert.Equal("ForceField", scene.Ai.GetSpell());
            Assert.Equal(trap.transform.position, scene.Ai.GetTargetVector("ForceField"));
            Assert.Equal(AITactics.CASTING_AND_SUMMONING, scene.Ai.aiTactics);

            // The trap is told that a ForceField clone and then the imp are inside it. After that,
            // the imp is expected to move on with velocity (-3.5, 6) while the tactic stays as it
            // is.
            trap.SendMessage("OnTriggerStay2D", Make("ForceField(Clone)").AddComponent<BoxCollider2D>());
            trap.SendMessage("OnTriggerStay2D", imp.GetComponent<Collider2D>());
            World.Run(3.1f);
            Assert.Equal(AITactics.CASTING_AND_SUMMONING, scene.Ai.aiTactics);
            Assert.Equal(new Vector2(-3.5f, 6), imp.GetComponent<Rigidbody2D>().velocity);
        }

        [Fact]
        public void ASpellStayingNearTheEnemyTurnsItsTacticToNearDanger()
        {
            DuelScene scene = EnemyWith("FireBall", "IceRock");
            GameObject zone = Make("DangerZone");
            EventAI eventAi = zone.AddComponent<EventAI>();
            eventAi.aiTacticToCareEvent = AITactics.NEAR_DANGER;
            Collider2D spell = Make("FireBall(Clone)").AddComponent<BoxCollider2D>();
            spell.transform.position = new Vector3(5, -3, 0);
            Collider2D enemySpell = Make("FireBall(Clone)").AddComponent<BoxCollider2D>();
            // This spell's x scale is -1, like the enemy's own fireball in
            // TheEnemyCastsAtItsTarget. Staying in the zone for 4 s leaves the tactic unchanged,
            // while the unflipped spell at (5, -3) turns it to NEAR_DANGER.
            enemySpell.transform.localScale = new Vector3(-1, 1, 1);

            Stay(zone, enemySpell, 4);
            Assert.Equal(AITactics.CASTING_AND_SUMMONING, scene.Ai.aiTactics);
            Stay(zone, spell, 4);

            Assert.Equal(AITactics.NEAR_DANGER, scene.Ai.aiTactics);
            // IceRock aims at the lingering spell, and that request sets the tactic back to
            // CASTING_AND_SUMMONING.
            Assert.Equal(spell.transform.position, scene.Ai.GetTargetVector("IceRock"));
            Assert.Equal(AITactics.CASTING_AND_SUMMONING, scene.Ai.aiTactics);
        }
    
        /// <summary>
        /// Repeats one trigger message and one frame per loop while t counts up in steps of 0.02.
        /// For 4 seconds that is about 200 messages, whatever the real frame length is.
        /// </summary>
        private static void Stay(GameObject zone, Collider2D other, float seconds)
        {
            for (float t = 0; t < seconds; t += 0.02f)
            {
                zone.SendMessage("OnTriggerStay2D", other);
                EngineHost.RunFrame();
            }
        }
    }
}
