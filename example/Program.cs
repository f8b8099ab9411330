// The host example's start: registers the build list and prefabs, loads scene 0 (the splash, whose
// Bootstrap starts the game) and runs frames while it reads the player's commands.
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Scans pairs; i + 1 < Length stops a trailing "--data" with no value from reading
            // past the end, and a later pair overrides an earlier one.
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
            }
            // Scenes are registered before Host.Start, so scene 0 is already in the build list
            // when the host starts it.
            Scenes.Register();
            Host.Start();
            Console.WriteLine("Commands: wait S | click NAME[#N] | tap | hold NAME S | show | quit");
            string line;
            // Input ends at end of stream (null) or at a "quit" line; spaces around it are
            // ignored.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Run(line);
            }
        }

        /// <summary>Runs one command of the player.</summary>
        public static void Run(string line)
        {
            // RemoveEmptyEntries lets words be split by several spaces, and a blank line gives no
            // words and is skipped.
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            switch (words[0])
            {
                case "wait":
                    // The invariant culture makes "wait 1.5" use a dot whatever the machine's
                    // locale; a missing or non-numeric argument throws, and nothing here catches
                    // it.
                    Host.Frames(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    // The frame runs even when no button matched the name.
                    if (!Host.Click(words[1])) Console.WriteLine("no clickable button " + words[1]);
                    Host.Frame();
                    break;
                case "tap":
                    Host.Tap();
                    Host.Frame();
                    break;
                case "hold":
                    Host.Hold(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    foreach (string shown in Host.Screen()) Console.WriteLine("  " + shown);
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
    }
}
