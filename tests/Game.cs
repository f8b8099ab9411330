// Test helper: starts the game from its splash scene, as the example host builds it, on a save
// folder of the test's own, and plays typed commands.
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class Game
    {
        private static bool _registered;
        public readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        /// <summary>Starts at the splash; with toHome, waits until the home scene is open.</summary>
        public Game(bool start = true, bool toHome = true)
        {
            Directory.CreateDirectory(SaveFolder);
            Application.persistentDataPath = SaveFolder;
            if (!_registered)
            {
                Scenes.Register();
                _registered = true;
            }
            Host.EchoLog = false;
            Host.Log.Clear();
            UnityEngine.Advertisements.Advertisement.TestReady = false;
            if (start) Host.Start();
            if (start && toHome) Play("wait 3");
        }

        public Game Play(params string[] commands)
        {
            foreach (string command in commands) Program.Run(command);
            return this;
        }

        public string Screen => string.Join("\n", Host.Screen());
        public string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        public static PlayerStatisticData Save => PlayerStatistic.Instance.Data;

        public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

        public static GameObject Object(string name) => GameObject.Find(name);

        public string Text(string objectName) => Host.Screen().FirstOrDefault(l => l.StartsWith(objectName + ": "))?.Substring(objectName.Length + 2);

        /// <summary>From home into mission 1's run, past the cartoon.</summary>
        public Game StartMission(int mission = 1)
        {
            Play("click PlayMission" + mission, "wait 0.5");
            if (Host.Click("CartoonClose")) Play("wait 0.1");
            return this;
        }

        public bool LogHas(string text) => Host.Log.Any(l => l.Contains(text));

        public void NoErrors() => Assert.DoesNotContain(Host.Log, l => l.StartsWith("ERROR") || l.StartsWith("EXCEPTION"));
    }
}
