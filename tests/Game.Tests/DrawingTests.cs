/*
 * Exercises spell drawing in a duel. Each test builds the duel with World.Duel and runs one engine
 * frame so its components start. It then feeds a touch track through DuelScene.DrawSpell and
 * checks the player's CastingState and what the cast left in the world. The cases are a recognised
 * FireBall, a track that matches no spell, and a spell already on cooldown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class DrawingTests
    {
        [Fact]
        public void AFireBallDrawnIsFoundAndPrepared()
        {
            DuelScene scene = World.Duel();
            EngineHost.RunFrame();

            DuelScene.DrawSpell(DuelScene.Pattern("FireBall"));

            Assert.Equal(CastingState.CASTING, scene.Player.castingState);
            Assert.True(scene.PlayerCooldowns.CheckIsSpellOnCooldown("FireBall"));
            Assert.Equal("FireBall", World.Named("SpellName(Clone)").GetComponentsInChildren<Text>()[0].text);
            Assert.NotNull(World.Named("FireBallIcon(Clone)"));
            Assert.Single(World.All<FireBallController>());
            // 100 is what one FireBall is expected to earn; the loss round in LevelTests counts
            // 200 for two casts.
            Assert.Equal(100, scene.Points.GetEarnedPoints());
        }

        [Fact]
        public void ATrackThatMatchesNothingFailsOverTheBlackLayer()
        {
            DuelScene scene = World.Duel();
            EngineHost.RunFrame();
            // With the black layer active, the failed track must also clear the layer's
            // prepareCastingState flag.
            scene.BlackLayer.BlackLayerActive = true;

            DuelScene.DrawSpell(new[] { new Vector3(0, 0, 0), new Vector3(0, 5, 0), new Vector3(0, 10, 0) });

            Assert.Equal(CastingState.END, scene.Player.castingState);
            Assert.NotNull(World.Named("FailedText(Clone)"));
            Assert.Empty(World.All<FireBallController>());
            // END lasts only until the next frame, which moves the player back to NOTCASTING.
            EngineHost.RunFrame();
            Assert.Equal(CastingState.NOTCASTING, scene.Player.castingState);
            Assert.False(scene.BlackLayer.GetComponent<Animator>().GetBool("prepareCastingState"));

            // A single point lifted with Canceled still ends the cast. After 5.1 s no trail
            // remains, and a proper FireBall is then cast normally.
            DuelScene.DrawSpell(new[] { Vector3.zero }, lift: TouchPhase.Canceled);
            Assert.Equal(CastingState.END, scene.Player.castingState);
            World.Run(5.1f);
            Assert.Empty(World.All<TrailRenderer>());
            DuelScene.DrawSpell(DuelScene.Pattern("FireBall"));
            Assert.Equal(CastingState.CASTING, scene.Player.castingState);
        }

        [Fact]
        public void ASpellOnCooldownIsNotCastAgain()
        {
            DuelScene scene = World.Duel();
            EngineHost.RunFrame();
            // Casting FireBall directly puts it on cooldown, so the drawn FireBall must stop at
            // PREPARE without a second controller. After 3 s the cooldown is over and drawing
            // casts.
            scene.CastSpell("FireBall", scene.Enemy.transform.position);

            DuelScene.DrawSpell(DuelScene.Pattern("FireBall"));

            Assert.Equal(CastingState.PREPARE, scene.Player.castingState);
            Assert.Single(World.All<FireBallController>());
            World.Run(3);
            DuelScene.DrawSpell(DuelScene.Pattern("FireBall"));
            Assert.Equal(CastingState.CASTING, scene.Player.castingState);
        }
    }
}
