// The host example's build list: the splash, home and blur scenes and the 24 mission scenes, built
// in code with the objects and fields the game's scripts find, bind or need.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Make;

namespace Example
{
    public static class Scenes
    {
        /// <summary>
        /// Index 26 is the first free one after splash 0, home 1 and the missions at 2 to 25; the
        /// home scene's TestLoaderButton loads it by this number.
        /// </summary>
        public const int BlurScene = 26;
        /// <summary>
        /// Indexed by (mission − 1) / 6, so each phase covers a run of six missions in this order:
        /// 1–6 Snow, 7–12 Day, 13–18 Evening, 19–24 Night.
        /// </summary>
        public static readonly string[] Phases = { "Snow", "Day", "Evening", "Night" };

        /// <summary>Registers the scenes, prefabs and layers; the host then starts scene 0.</summary>
        public static void Register()
        {
            Layers.Register();
            Prefabs.Register();
            Host.RegisterScene(0, ScenesMap.SPLASH, Splash);
            Host.RegisterScene(1, ScenesMap.HOME, Home);
            for (int mission = 1; mission <= 24; mission++)
            {
                // The loop variable is copied because a C# for-loop shares one variable across
                // iterations; a lambda capturing mission directly would see 25, its value after
                // the loop, in every builder.
                int index = mission;
                // Mission n sits at build index n + 1, so mission 1 is scene 2 and mission 24 is
                // scene 25.
                Host.RegisterScene(mission + 1, MissionSceneName(mission), () => Missions.Build(index));
            }
            Host.RegisterScene(BlurScene, "BlurScene", Blur);
        }

        /// <summary>Unique names holding the phase word; each phase's first mission has ScenesMap's name.</summary>
        public static string MissionSceneName(int mission)
        {
            // Mission 8: (8 − 1) / 6 = 1 gives Day, and 7 % 6 = 1 is not 0, so the name is
            // DayLevelScene2; mission 7 gives plain DayLevelScene. A mission above 24 runs past
            // Phases and throws.
            string phase = Phases[(mission - 1) / 6];
            return (mission - 1) % 6 == 0 ? phase + "LevelScene" : phase + "LevelScene" + ((mission - 1) % 6 + 1);
        }

        private static void Splash()
        {
            // The bar image goes to the indicator's _imageIndicator and the indicator to
            // Bootstrap's _loaderIndicator; Add pairs each field name with the value after it.
            Image bar = Image("LoaderBar", Go("Canvas").transform, "loader_bar");
            bar.type = UnityEngine.UI.Image.Type.Filled;
            bar.fillMethod = UnityEngine.UI.Image.FillMethod.Horizontal;
            var indicator = bar.gameObject.Add<ImageScoreIndicator>("_imageIndicator", bar);
            Go("Bootstrap").Add<Bootstrap>("_loaderIndicator", indicator);
        }

        public static AudioEffectsController Audio()
        {
            var audio = Go("AudioEffectsController").Add<AudioEffectsController>();
            Clips(audio);
            return audio;
        }

        public static CommonUI CommonUI(Transform canvas)
        {
            // The blur panel goes to CommonUI as _panelBlurPrefab, and SubForms and Popups,
            // children of the canvas, go to the sub-scene and popup container fields.
            GameObject blur = Parts.Asset("PANEL_Blur", () => Image("PANEL_Blur", null, "blur").gameObject);
            return Go("CommonUI").Add<CommonUI>("_panelBlurPrefab", blur,
                "_panelSubSceneContainer", Go("SubForms", canvas).transform, "_panelPopupContainer", Go("Popups", canvas).transform);
        }

        private static void Home()
        {
            Audio();
            Transform canvas = Go("Canvas").transform;
            CommonUI(canvas);

            // Panels are added in mission order, so missionPanels[0] belongs to mission 1; each
            // panel's children carry its number, as PlayMission3.
            var panels = new List<MissionPanel>();
            for (int i = 1; i <= 24; i++)
            {
                Transform panel = Go("MissionPanel" + i, canvas).transform;
                GameObject scoreBoard = Go("ScoreBoard" + i, panel);
                GameObject play = Go("PlayButton" + i, panel);
                panels.Add(panel.gameObject.Add<MissionPanel>(
                    "_activeTexture", Image("Active" + i, panel, "mission_open"),
                    "_inactiveTexture", Image("Inactive" + i, panel, "mission_locked"),
                    "_scoreBoardGO", scoreBoard, "_scoreText", Tmp("Score" + i, scoreBoard.transform),
                    "_playButtonGO", play, "_playButton", Button("PlayMission" + i, play.transform),
                    "_lockGO", Image("Lock" + i, panel, "lock").gameObject,
                    "_animationLevelLobbyEffect", Go("LobbyEffect" + i, panel)));
            }

            GameObject home = Go("HomeSceneController");
            Button sound = Button("SoundButton", canvas);
            var controller = home.Add<HomeSceneController>("_coinsAmount", Tmp("CoinsAmount", canvas), "missionPanels", panels,
                "_gameCenterButton", Button("GameCenterButton", canvas), "_soundButton", sound,
                "ActiveSoundSprite", Sprite("sound_on"), "DeactiveSoundSprite", Sprite("sound_off"));
            // These listeners name the controller's methods as strings, so renaming a method there
            // is not caught when this compiles.
            sound.onClick.AddPersistentListener(controller, "DeactivateSound");
            Button("StoreButton", canvas).onClick.AddPersistentListener(controller, "OpenStore");
            Button("CoinsStoreButton", canvas).onClick.AddPersistentListener(controller, "OpenStoreForCoins");

            Go("CameraHomeScreen", canvas).Add<CameraHomeScreen>();

            Transform left = Go("LeftPanel", canvas).transform;
            Button leaderboard = Button("LeaderboardTab", left), achievements = Button("AchievementsTab", left);
            var leftPanel = left.gameObject.Add<LeftPanel>("_leaderBoard", leaderboard, "_leaderBoardTabBar", Image("LeaderboardTabBar", left, "tab_bar"),
                "_achievements", achievements, "_achivementsTabBar", Image("AchievementsTabBar", left, "tab_bar"),
                "_achivementsActive", Sprite("achievements_active"), "_achivementsDeactive", Sprite("achievements_inactive"),
                "_leaderBoardActive", Sprite("leaderboard_active"), "_leaderBoardDeactive", Sprite("leaderboard_inactive"));
            // Both tabs call the same method; the only difference between the two listeners is the
            // button passed as the object argument.
            leaderboard.onClick.AddPersistentListener(leftPanel, "ClickOnTabBarButton", objectArgument: leaderboard);
            achievements.onClick.AddPersistentListener(leftPanel, "ClickOnTabBarButton", objectArgument: achievements);

            // Row 1 is the current user (_currentUser true); scores fall by 100 a row, 300, 200
            // and 100, and the avatar sprite name is lowercased, as avatar_anna.
            string[] names = { "You", "Anna", "Bob" };
            for (int i = 0; i < names.Length; i++)
            {
                Transform row = Go("LeaderboardRow" + (i + 1), left).transform;
                var info = row.gameObject.Add<LeaderboardPlayerInformationController>("_currentPlayerNameColor", new Color(1f, 0.8f, 0f),
                    "_playerImage", Image("PlayerImage" + (i + 1), row), "_playerImageBoard", Image("PlayerBoard" + (i + 1), row),
                    "_currentPlayerBoard", Sprite("board_current"), "_otherPlayerBoard", Sprite("board_other"),
                    "_playerName", Tmp("PlayerName" + (i + 1), row), "_playerScore", Tmp("PlayerScore" + (i + 1), row));
                row.gameObject.Add<LeaderboardPlayerInformation>("_currentUser", i == 0, "_playerImage", Sprite("avatar_" + names[i].ToLower()),
                    "_playerName", names[i], "_playerScore", 300 - 100 * i, "_playerInformationController", info);
            }

            GameObject bird = Go("Bird", canvas);
            bird.Add<AnimationDelay>("_animator", bird.Add<Animator>(), "_minTimeDalayInSec", 2, "_maxTimeDalayInSec", 5);

            // The listener passes BlurScene, 26, as Load's argument.
            Button("TestLoaderButton", canvas).onClick.AddPersistentListener(Go("TestLoader").Add<TestLoader>(), "Load", BlurScene);
        }

        private static void Blur()
        {
            // The Renderer is attached before BlurControl, so it is already on the plane when
            // BlurControl is added.
            GameObject plane = Go("BlurPlane");
            plane.Add<Renderer>();
            plane.Add<BlurControl>();
        }
    }
}
