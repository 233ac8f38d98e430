// The start: one duel in Level1. The game is code that Unity hosts; this program does the host's
// part (DuelScene builds the level's objects) and runs frames.
using System;
using Object = UnityEngine.Object;
using System.Linq;
using UnityEngine;

// A fixed seed makes the AI's random choices repeat from run to run.
UnityEngine.Random.InitState(1);
DuelScene scene = DuelScene.Build();
EngineHost.RunFrame();

DuelScene.DrawSpell(DuelScene.Pattern("FireBall"));
// A freshly drawn FireBall is expected to be on cooldown, so true here means the drawing was
// recognised.
Console.WriteLine("Spell found: " + (scene.PlayerCooldowns.CheckIsSpellOnCooldown("FireBall") ? "FireBall" : "none"));
scene.Tap(scene.Enemy.transform.position);
scene.Player.SendMessage("ThrowSpell");
DuelScene.Hit(Object.FindObjectOfType<FireBallController>().gameObject, scene.Enemy.gameObject);
Console.WriteLine("Enemy health: " + scene.Enemy.GetComponent<HealthBarController>().GetHealth());
Console.WriteLine("Points: " + scene.Points.GetEarnedPoints());

Animator enemyAnimator = scene.Enemy.GetComponent<Animator>();
// The loop counts 600 steps of 0.02, about 12 seconds by that count, and each step runs one frame.
for (float time = 0; time < 12; time += 0.02f)
{
    EngineHost.RunFrame();
    if (!enemyAnimator.GetBool("throw")) continue;
    scene.Enemy.SendMessage("ThrowSpell");
    // Fireballs with a negative x scale and an enabled collider are taken as the enemy's, each
    // then hitting the player.
    foreach (FireBallController ball in Object.FindObjectsOfType(typeof(FireBallController)).Cast<FireBallController>()
        .Where(b => b.transform.localScale.x < 0 && b.GetComponent<Collider2D>().enabled))
    {
        Console.WriteLine($"Enemy casts FireBall at {time:F1} s");
        DuelScene.Hit(ball.gameObject, scene.Player.gameObject);
    }
}
Console.WriteLine("Player health: " + scene.Player.GetComponent<HealthBarController>().GetHealth());
