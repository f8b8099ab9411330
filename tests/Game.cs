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
        public readonly string SaveFolder;

        /// <summary>Starts at the splash on a new save folder (or the given one); with toHome, waits
        /// until the home scene is open.</summary>
        public Game(bool start = true, bool toHome = true, string saveFolder = null)
        {
            SaveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(SaveFolder);
            Application.persistentDataPath = SaveFolder;
            PlayerStatistic.Instance.Load();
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

        /// <summary>Starts with the save as the edit leaves it, up to the home scene.</summary>
        public static Game WithSave(Action<PlayerStatisticData> edit)
        {
            var game = new Game(toHome: false);
            edit(Save);
            PlayerStatistic.Instance.Save();
            return game.Play("wait 3");
        }

        /// <summary>From a save with the mission opened and the cartoon seen, into its run.</summary>
        public static Game OpenMission(int mission)
        {
            return WithSave(save =>
            {
                save.GetMissionStatisticByIndex(mission).IsOpened = true;
                save.NeedShowCartoon = false;
            }).StartMission(mission);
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

        /// <summary>Runs frames until the condition holds; false if it does not within the time.</summary>
        public bool Until(Func<bool> condition, float seconds = 30f)
        {
            for (float t = 0; t < seconds; t += Host.FrameTime)
            {
                if (condition()) return true;
                Host.Frame();
            }
            return condition();
        }

        public static Jim Jim => Find<Jim>();

        /// <summary>The scene's audio sources by clip name, as the audio controller claimed them.</summary>
        public static System.Collections.Generic.Dictionary<string, AudioSource> Sources =>
            Field<System.Collections.Generic.Dictionary<string, AudioSource>>(AudioEffectsController.Instance, "_sources");

        /// <summary>A field of the game's own objects, private or not.</summary>
        public static T Field<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(target);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Switches off the random spawners, for runs whose pick-ups must be exactly the laid ones.</summary>
        public Game WithoutRandomSpawns()
        {
            foreach (string name in new[] { "RandomPlacerSkills", "RandomPlacerEnemiesFugitives", "RandomCoinsCreator" }) Object(name)?.SetActive(false);
            return this;
        }

        public bool LogHas(string text) => Host.Log.Any(l => l.Contains(text));

        public void NoErrors() => Assert.DoesNotContain(Host.Log, l => l.StartsWith("ERROR") || l.StartsWith("EXCEPTION"));
    }
}
