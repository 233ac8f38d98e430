using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>The host's part for the tests: a fresh engine, the game's data and the frames.</summary>
    public static class World
    {
        public static string DataFile => Path.Combine(AppContext.BaseDirectory, "GameData.json");

        /// <summary>Empties the engine and points the saves at a new folder.</summary>
        public static void Reset(int seed = 1)
        {
            EngineHost.Reset();
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString()));
            UnityEngine.Random.InitState(seed);
        }

        /// <summary>GameControl with the game's data file as its serialized fields, awake.</summary>
        public static GameControl AddGameControl() =>
            EngineHost.AddComponent<GameControl>(new GameObject("GameControl"), File.ReadAllText(DataFile));

        public static GameControl NewGame()
        {
            Reset();
            return AddGameControl();
        }

        /// <summary>Level1 with the enemy wizard holding back; no frame has run yet.</summary>
        public static DuelScene Duel()
        {
            Reset();
            DuelScene scene = DuelScene.Build();
            scene.Ai.chanceToPrepareSpell = 1;
            return scene;
        }

        public static void Run(float seconds, float frame = 0.02f)
        {
            for (float t = 0; t < seconds; t += frame) EngineHost.RunFrame(frame);
        }

        public static T[] All<T>() where T : UnityEngine.Object => (T[])UnityEngine.Object.FindObjectsOfType(typeof(T));

        public static GameObject Named(string name) => GameObject.Find(name);

        public static float Health(MonoBehaviour wizard) => wizard.GetComponent<HealthBarController>().GetHealth();
    }
}
