/*
 * Starts missions and checks the running world: phase sprites, parts laid ahead of Jim and removed
 * behind him, pooled placer objects and random spawners. It also covers speed, parallax and camera
 * size, the leaderboard panel, rewarded ads, the blur scene and the scene loaders. Most tests turn
 * random spawns off so positions are predictable, then advance time with Game.Until or wait steps.
 * They read positions, sprite names and private fields through Game.Field.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class WorldTests
    {
        private static float JimX => Game.Jim.transform.position.x;

        /// <summary>
        /// Returns the names of the named object's direct children in child order; with activeOnly
        /// set, only children whose own active flag is on.
        /// </summary>
        private static string[] Children(string name, bool activeOnly = false)
        {
            Transform t = Game.Object(name).transform;
            return Enumerable.Range(0, t.childCount).Select(t.GetChild)
                .Where(c => !activeOnly || c.gameObject.activeSelf).Select(c => c.gameObject.name).ToArray();
        }

        [Fact]
        public void TheLevelChangerSwitchesEveryPhaseObjectsSprite()
        {
            var game = new Game().StartMission().WithoutRandomSpawns();
            var sky = Game.Object("Sky").GetComponent<SpriteRenderer>();
            Assert.Equal("sky_snow", sky.sprite.name);
            // The mission opens in the snow phase; once Jim passes x 55 the level is day, and sky,
            // hills and smoke all show day sprites.
            Assert.True(game.Until(() => JimX > 55f));
            Assert.Equal(Levels.DAY, LevelVariableObjectsController.Instance.CurrentLevel);
            Assert.Equal("sky_day", sky.sprite.name);
            Assert.Equal("hills_day", Game.Object("Hills").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("smoke_day", Game.Object("Smoke").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Contains("changingLevel", Game.Object("Sky").GetComponent<Animator>().Triggers);
        }

        [Fact]
        public void TheHomeCameraLogoAndMusicFollowThePhase()
        {
            // Leaving mission 7 through the pause menu records level 7 in the save and puts the
            // home camera at x 1250.
            var game = Game.OpenMission(7);
            Assert.Equal("DayLevelScene", game.Scene);
            Assert.Contains("LogoDay <logo_day>", game.Screen);
            Assert.Equal("sky_day", Game.Object("Sky").GetComponent<SpriteRenderer>().sprite.name);
            var sources = Game.Sources;
            Assert.True(sources["_audioClipDayMusic"].isPlaying);
            game.Play("click PauseButton", "click PauseHome", "wait 0.1");
            Assert.Equal(7, Game.Save.Level);
            Assert.Equal(1250f, Game.Object("CameraHomeScreen").GetComponent<RectTransform>().anchoredPosition.x);
        }

        [Fact]
        public void PartsAreLaidInOrderShownAheadAndRemovedBehind()
        {
            var game = new Game().StartMission().WithoutRandomSpawns();
            // The next part already exists at x 10 but is inactive, so only PartStart is active.
            Assert.Equal(new[] { "PartStart", "PartCoins(Clone)" }, Children("LevelEnvironmentParts"));
            Assert.Equal(new[] { "PartStart" }, Children("LevelEnvironmentParts", true));
            Assert.Equal(10f, Game.Object("LevelEnvironmentParts").transform.GetChild(1).position.x);
            // Past x 12 a hazards part is added at x 26, 16 beyond the coins part; past x 22 the
            // start part is gone.
            Assert.True(game.Until(() => JimX > 12f));
            Assert.Equal(new[] { "PartStart", "PartCoins(Clone)", "PartHazards(Clone)" }, Children("LevelEnvironmentParts"));
            Assert.Equal(26f, Game.Object("LevelEnvironmentParts").transform.GetChild(2).position.x);
            Assert.True(game.Until(() => JimX > 22f));
            Assert.DoesNotContain("PartStart", Children("LevelEnvironmentParts"));
        }

        [Fact]
        public void MissionTwentyFourBuildsRandomPhasePartsWithTransitionsAndGetsHarder()
        {
            var game = Game.OpenMission(24).WithoutRandomSpawns();
            // Immortality keeps Jim alive through the long run this test needs.
            Game.Jim.Controller.CreatureObject.Immortal = true;
            var dynamic = Game.Find<LevelEnvironmentPartsDynamic>();
            // Mission 24 picks its parts by phase: night, then a night-to-snow transition, then
            // snow parts. Once the private difficulty degree reaches 1, Part3 or Part4 pieces
            // appear.
            Assert.StartsWith("NightPart", Children("LevelEnvironmentParts")[1]);
            Assert.True(game.Until(() => Children("LevelEnvironmentParts").Contains("TransitionNightToSnow(Clone)"), 15f));
            Assert.True(game.Until(() => Children("LevelEnvironmentParts").Any(n => n.StartsWith("SnowPart")), 10f));
            Assert.True(game.Until(() => LevelVariableObjectsController.Instance.CurrentLevel == Levels.SNOW, 10f));
            Assert.True(game.Until(() => Game.Field<int>(dynamic, "_degreeDifficulty") == 1, 20f));
            Assert.True(game.Until(() => Children("LevelEnvironmentParts").Any(n => n.Contains("Part3") || n.Contains("Part4")), 20f));
        }

        [Fact]
        public void PlacersTurnIntoPooledObjectsThatTheDeactivatorReturns()
        {
            var game = new Game().StartMission().WithoutRandomSpawns();
            Assert.True(game.Until(() => JimX > 8f));
            // By x 8 the coin placer has been replaced by coins at x 14, 16 and 18.
            Assert.Null(Game.Object("CoinPlacer"));
            var coins = Object.FindObjectsOfType<CoinsObject>().Where(c => c.name == "Coin").Select(c => c.transform.position.x).OrderBy(x => x);
            Assert.Equal(new[] { 14f, 16f, 18f }, coins.ToArray());

            Assert.True(game.Until(() => Game.Object("CollectedEffect") != null, 10f));
            GameObject effect = Game.Object("CollectedEffect");
            Assert.True(game.Until(() => !effect.activeSelf, 5f));
            // The deactivated effect is what the next pop of that kind returns, and the pop after
            // it gets a different object.
            Assert.Same(effect, ObjectsPool.Pop(Parts.Effect, Vector3.zero));
            Assert.NotSame(effect, ObjectsPool.Pop(Parts.Effect, Vector3.zero));
            // Init runs last so the pool is set up afresh after the two pops above.
            ObjectsPool.Init();
        }

        [Fact]
        public void RandomSpawnersPlaceSkillsEnemiesAndCoinsAheadOfJim()
        {
            var game = new Game().StartMission();
            Assert.True(game.Until(() => Children("RandomPlacerSkills").Length > 0, 12f));
            // Skills spawn between 14.5 and 15.1 units ahead of Jim.
            Assert.InRange(Game.Object("RandomPlacerSkills").transform.GetChild(0).position.x - JimX, 14.5f, 15.1f);
            Assert.True(game.Until(() => Children("RandomPlacerEnemiesFugitives").Length > 0, 12f));
            Assert.True(game.Until(() => Object.FindObjectsOfType<CoinsObject>().Any(c => c.transform.position.y >= 1f && c.transform.parent == null), 7f));

            game = Game.OpenMission(19);
            Game.Jim.Controller.CreatureObject.Immortal = true;
            game.Play("wait 13");
            // Mission 19 spawns no fugitive enemies over thirteen seconds.
            Assert.Empty(Children("RandomPlacerEnemiesFugitives"));
            game.NoErrors();
        }

        [Fact]
        public void SpeedsParallaxAndCamerasPlaceTheView()
        {
            var game = new Game().StartMission().WithoutRandomSpawns();
            Camera main = Camera.main;
            Assert.Equal(3.83f, main.orthographicSize);
            // At 1920 by 1080 Jim sits about 3 units right of the view's left edge, within 0.3.
            Assert.Equal(main.ViewportToWorldPoint(new Vector3(0, 1, 0)).x + 3f, JimX, 0.3f);

            Transform part = Game.Object("MountainPart1").transform;
            float before = part.localPosition.x;
            // The part must go from within 20 of its start to exactly 30 below it in one step, so
            // it moves in jumps of 30.
            Assert.True(game.Until(() => part.localPosition.x < before - 20f, 6f));
            Assert.Equal(before - 30f, part.localPosition.x, 0.01f);

            float x = JimX;
            game.Play("wait 1");
            // Jim covers about 5 units in a second; with the mission speed set to 50 he covers
            // about 2.5.
            Assert.Equal(5f, JimX - x, 0.2f);
            MissionController.Instance.speed = 50f;
            x = JimX;
            game.Play("wait 1");
            Assert.Equal(2.5f, JimX - x, 0.2f);

            // The host size is shared by every test, so the finally block restores 1920 by 1080.
            Host.ScreenWidth = 1024f;
            Host.ScreenHeight = 768f;
            try
            {
                game.Play("click PauseButton", "click PauseReplay");
                Assert.Equal(5.1f, Camera.main.orthographicSize);
            }
            finally
            {
                Host.ScreenWidth = 1920f;
                Host.ScreenHeight = 1080f;
            }
        }

        [Fact]
        public void LeaderboardSignInIsRefusedAndTheLeftPanelSwitchesTabs()
        {
            var game = new Game().Play("click GameCenterButton");
            Assert.True(game.LogHas("Cnnection failed with code: SIGN_IN_FAILED"));
            bool? signedIn = null;
            LeaderboardManager.AuthenticateToGameCenter(success => signedIn = success);
            // The callback has already reported false by the time the call returns.
            Assert.False(signedIn);
            LeaderboardManager.ReportScore(120, "best_distance");
            Assert.True(game.LogHas("score 120 for best_distance not sent"));

            Assert.Equal("You", game.Text("PlayerName1"));
            Assert.Contains("PlayerBoard1 <board_current>", game.Screen);
            Assert.Contains("PlayerBoard2 <board_other>", game.Screen);
            game.Play("click AchievementsTab");
            Assert.True(Game.Object("AchievementsTabBar").GetComponent<Image>().enabled);
            Assert.False(Game.Object("LeaderboardTabBar").GetComponent<Image>().enabled);
            Assert.Contains("AchievementsTab <achievements_active>", game.Screen);
            game.Play("click AchievementsTab", "click LeaderboardTab");
            Assert.Contains("LeaderboardTab <leaderboard_active>", game.Screen);
            // Three tab clicks log only two changes, because clicking the tab that is already
            // active logs nothing.
            Assert.Equal(2, Host.Log.Count(l => l.StartsWith("Change on")));
        }

        [Fact]
        public void ARewardedAdPaysOnlyWhenFinishedAndAppLovinRewardsPayOnce()
        {
            var game = new Game().StartMission().Play("wait 1");
            // The large health loss kills Jim so that the revive button appears.
            Game.Jim.Controller.CreatureObject.MakeHealthInteraction(-1000f, false, true);
            game.Play("wait 0.1");
            Advertisement.TestReady = true;
            Advertisement.TestResult = ShowResult.Skipped;
            // Setting the last ad time far in the past keeps the ad timer from holding the ad
            // back.
            AdTimer.LastAdTime = -1000f;
            game.Play("click LoseRevive");
            Assert.Equal("3", game.Text("ReviveTriesLeft"));

            // A hidden event pays only after a reward approval; the revive then counts once, and a
            // later hidden event without a new approval adds nothing.
            AppLovin.SendTestEvent("HIDDENREWARDED");
            Assert.Equal("3", game.Text("ReviveTriesLeft"));
            AppLovin.SendTestEvent("REWARDAPPROVEDINFO");
            AppLovin.SendTestEvent("HIDDENREWARDED");
            game.Play("wait 0.1");
            Assert.Null(game.Text("ReviveTriesLeft"));
            Assert.Equal(1, Game.Field<int>(MissionController.Instance, "timesContinue"));
            AppLovin.SendTestEvent("HIDDENREWARDED");
            Assert.Equal(1, Game.Field<int>(MissionController.Instance, "timesContinue"));

            game.Play("wait 3");
            Game.Jim.Controller.CreatureObject.MakeHealthInteraction(-1000f, false, true);
            AdTimer.LastAdTime = -1000f;
            Advertisement.TestResult = ShowResult.Finished;
            // A finished ad revives Jim directly, which brings the continue count to 2.
            game.Play("wait 0.1", "click LoseRevive", "wait 0.1");
            Assert.Null(game.Text("ReviveTriesLeft"));
            Assert.Equal(2, Game.Field<int>(MissionController.Instance, "timesContinue"));
        }

        [Fact]
        public void TestLoaderOpensTheBlurSceneWhoseButtonsChangeTheBlur()
        {
            var game = new Game().Play("click TestLoaderButton");
            Assert.Equal("BlurScene", game.Scene);
            Material material = Game.Object("BlurPlane").GetComponent<Renderer>().material;
            // Holding Up for two seconds raises the blur to 2, one unit per second; Down lowers it
            // at that rate and stops at 0.
            game.Play("hold Up 2");
            Assert.Equal(2f, material.GetFloat("_blurSizeXY"), 0.05f);
            game.Play("hold Down 0.5");
            Assert.Equal(1.5f, material.GetFloat("_blurSizeXY"), 0.05f);
            Assert.Contains("TextArea: Press the 'Up' and 'Down' arrows", game.Screen);
            game.Play("hold Down 3");
            Assert.Equal(0f, material.GetFloat("_blurSizeXY"));
        }

        [Fact]
        public void SceneManagerLoadersOpenThePhaseScenesAndTheBirdAnimatesAtRandomDelays()
        {
            var game = new Game();
            var bird = Game.Object("Bird").GetComponent<Animator>();
            game.Play("wait 10");
            Assert.InRange(bird.Triggers.Count(t => t == "PlayAnimation"), 2, 6);

            ScenesLoader.LoadDayLevel();
            game.Play("wait 0.1");
            Assert.Equal("DayLevelScene", game.Scene);
            ScenesLoader.LoadNightLevel();
            game.Play("wait 0.1");
            Assert.Equal("NightLevelScene", game.Scene);
            // Loading the scene after mission 3 opens build index 5.
            ScenesLoader.LoadNextMissionScene(3);
            game.Play("wait 0.1");
            Assert.Equal(5, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        }
    }
}
