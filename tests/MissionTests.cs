/*
 * Plays the first missions through the Game helper and checks what the screen shows and what the
 * save keeps: scene loads, the first-run cartoon, distance and experience, jumps, coins, water,
 * enemies, the gap, revives, the win and lose popups, and pause. Each test builds a Game on a new
 * save folder, steps frames with wait, tap and click commands or Until, and reads state from
 * screen text, from private fields through Game.Field, and from PlayerStatistic, reloaded from
 * disk where persistence is checked. WithoutRandomSpawns leaves only the laid course, so counts at
 * fixed x positions stay exact.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MissionTests
    {
        /// <summary>
        /// Jim is looked up again on every read, so these helpers keep working after a replay puts
        /// a new Jim in the scene.
        /// </summary>
        private static float JimX => Game.Jim.transform.position.x;
        private static float JimY => Game.Jim.transform.position.y;
        private static CreatureObject Body => Game.Jim.Controller.CreatureObject;
        private static bool Paused => PauseController.Instance.IsPause;
        /// <summary>
        /// Reads MovementObject's private _isActive by reflection; Game.Field also searches base
        /// types.
        /// </summary>
        private static bool Moving(string container) => Game.Field<bool>(Game.Object(container).GetComponent<MovementObject>(), "_isActive");

        /// <summary>
        /// 1000 is far more than the 100 of a full tank in these tests, so one call takes Health to
        /// 0 here.
        /// </summary>
        private static void Kill() => Body.MakeHealthInteraction(-1000f, false, true);

        /// <summary>Runs to the gap, jumps it and runs on to the finish.</summary>
        private static void RunToTheFinish(Game game)
        {
            // The tap at x 62.4 has to carry Jim over the gap; otherwise he falls, as in the gap
            // test, and WinScore never appears within 10 seconds.
            Assert.True(game.Until(() => JimX >= 62.4f));
            game.Play("tap");
            Assert.True(game.Until(() => game.Text("WinScore") != null, 10f));
        }

        [Fact]
        public void APanelsPlayButtonLoadsItsMissionScene()
        {
            var game = new Game().Play("click PlayMission1");
            Assert.Equal("SnowLevelScene", game.Scene);
            Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void TheCartoonPlaysOnTheFirstRunOnlyThenTheLogoAndMovementStart()
        {
            // The save starts at 40 of the 50 that level 1 shows as its cap, so the indicator
            // reads 40 / 50 and its scrollbar reads 40 / 50 = 0.8.
            var game = Game.WithSave(save => save.CurrentLevelValues = 40).Play("click PlayMission1");
            Assert.NotNull(Game.Field<LoadingPopup>(CommonUI.Instance, "_loadingManager"));
            Assert.Contains("Cartoon <cartoon>", game.Screen);
            Assert.True(Paused);
            Assert.False(Moving("Container_Jim"));
            Assert.Equal("40 / 50", game.Text("ExperienceText"));
            Assert.Equal(0.8f, Game.Object("ExperienceIndicator").GetComponentInChildren<UnityEngine.UI.Scrollbar>().value, 3);

            // Closing the cartoon clears NeedShowCartoon in the save, which keeps the cartoon away
            // on the replay below.
            game.Play("click CartoonClose");
            Assert.False(Game.Save.NeedShowCartoon);
            Assert.Contains("LogoSnow <logo_snow>", game.Screen);
            Assert.False(Paused);
            Assert.True(Moving("Container_Jim"));
            bool logoShown = false;
            // No frame runs between the call and the assertion, so the logo's callback has to run
            // at once.
            Game.Find<MissionStartLogo>().BeginShowingStartLogo(3, () => logoShown = true);
            Assert.True(logoShown);
            var sources = Game.Sources;
            Assert.True(sources["_audioClipSnowMusic"].isPlaying);

            game.Play("click PauseButton", "click PauseReplay");
            Assert.DoesNotContain("Cartoon <cartoon>", game.Screen);
            Assert.Null(game.Text("LoadingText"));
            Assert.False(Paused);
        }

        [Fact]
        public void TheRunCountsDistanceAndLevelsUpTheExperience()
        {
            var game = new Game().StartMission().WithoutRandomSpawns();
            // Four seconds give about 20 units, roughly 5 a second, and experience follows
            // distance to within 1.5.
            game.Play("wait 4");
            Assert.InRange(Game.Jim.DistanceTraveled, 19f, 21f);
            Assert.Equal(Game.Jim.DistanceTraveled, Game.Save.CurrentLevelValues, 1.5f);
            Assert.Equal("1", game.Text("ExperienceLevel"));
            var sign = UnityEngine.Object.FindObjectsOfType<TMPro.TextMeshProUGUI>().First(t => t.name == "SignText" && t.text == "20");
            float start = Game.Field<float>(Game.Jim, "_jimStartPosition");
            Assert.Equal(20f, sign.transform.position.x - start, 0.01f);

            // At about 5 units a second, the 50 needed for level 2 comes roughly 6 seconds later,
            // inside the 8 allowed.
            Assert.True(game.Until(() => Game.Save.CurrentLevel == 2, 8f));
            Assert.Equal("2", game.Text("ExperienceLevel"));
            Assert.Contains("UpLevel", Game.Object("LevelUp").GetComponent<Animator>().Triggers);
            // Reloading the save from disk after going home shows that level 2 was written and not
            // only held in memory.
            game.Play("click PauseButton", "click PauseHome");
            PlayerStatistic.Instance.Load();
            Assert.Equal(2, Game.Save.CurrentLevel);
        }

        [Fact]
        public void ATapJumpsAndASecondQuickTapJumpsHigher()
        {
            var game = new Game().StartMission().WithoutRandomSpawns();
            game.Play("wait 1", "tap");
            float single = 0f;
            // A condition that always returns false just runs 1.2 seconds of frames while
            // recording the highest y; the jump peaks between 1.5 and 2.5, and Jim is back near 0
            // by the end.
            game.Until(() => { single = System.Math.Max(single, JimY); return false; }, 1.2f);
            Assert.InRange(single, 1.5f, 2.5f);
            Assert.InRange(JimY, -0.5f, 0.01f);

            // The second tap, 0.1 seconds after the first, must raise the peak more than 0.5 above
            // the single jump.
            game.Play("tap", "wait 0.1", "tap");
            float twice = 0f;
            game.Until(() => { twice = System.Math.Max(twice, JimY); return false; }, 1.5f);
            Assert.True(twice > single + 0.5f);
        }

        [Fact]
        public void ATapOnThePauseButtonIsNotAJump()
        {
            var game = new Game().StartMission().WithoutRandomSpawns().Play("wait 1");
            Rect pause = Game.Object("PauseButton").GetComponent<RectTransform>().ScreenRect;
            // The tap lands 10 pixels inside the pause button's screen rect and must not make Jim
            // jump; the tap at (100, 100) must.
            Input.Tap(new Vector3(pause.x + 10, pause.y + 10, 0));
            game.Play("wait 0.3");
            Assert.InRange(JimY, -0.5f, 0.01f);
            Input.Tap(new Vector3(100, 100, 0));
            game.Play("wait 0.3");
            Assert.True(JimY > 1f);
        }

        [Fact]
        public void CoinsGoToTheWalletAndADisposableCoinNeverComesBack()
        {
            var game = new Game().StartMission().WithoutRandomSpawns();
            Assert.True(game.Until(() => JimX > 24f));
            Assert.Equal(9, Wallet.Instance.Amount);
            Assert.Equal("9", game.Text("CoinsIndicator"));
            Assert.Contains("part_coins_disposable", Game.Save.CollectedDisposableCoins);

            // The replay reloads the scene and switches the random spawners back on, so they are
            // turned off again. The same stretch then adds only 4 coins (9 + 4 = 13), because
            // collected disposable coins do not come back.
            game.Play("click PauseButton", "click PauseReplay").WithoutRandomSpawns();
            Assert.True(game.Until(() => JimX > 24f));
            Assert.Equal(13, Wallet.Instance.Amount);
        }

        [Fact]
        public void AWaterDropAddsWaterAndTheSkillMakesJimImmortalForAWhile()
        {
            var game = new Game().StartMission().WithoutRandomSpawns();
            // Health drops from 100 to 50 so that the water drop has room to add; 70 at x 31 means
            // the drop gave 20.
            Body.MakeHealthInteraction(-50f, false);
            Assert.True(game.Until(() => JimX > 31f));
            Assert.Equal(70f, Game.Jim.Health);
            Assert.Equal("70 / 100", game.Text("WaterText"));

            Assert.True(game.Until(() => JimX > 48f));
            Assert.True(Body.Immortal);
            game.Play("wait 3.1");
            Assert.False(Body.Immortal);
        }

        [Fact]
        public void AnEnemyTakesWaterAndAtNoneJimDiesAndTheLosePopupOpens()
        {
            var game = new Game().StartMission().WithoutRandomSpawns();
            // From 100, the enemy before x 37 leaves 60, so it took 40.
            Assert.True(game.Until(() => JimX > 37f));
            Assert.Equal(60f, Game.Jim.Health);
            Assert.Equal("60 / 100", game.Text("WaterText"));
            Assert.True(Body.Immortal);

            game.Play("click PauseButton", "click PauseReplay").WithoutRandomSpawns();
            // After the replay, taking 90 leaves 10, so the enemy's hit of 40 takes Health to 0
            // between x 34 and 37.
            Body.MakeHealthInteraction(-90f, false);
            Assert.True(game.Until(() => Game.Jim.Health == 0f));
            Assert.InRange(JimX, 34f, 37f);
            game.Play("wait 0.1");
            Assert.Equal("3", game.Text("ReviveTriesLeft"));
            Assert.Contains("[button LoseRevive]", game.Screen);
            Assert.True(Paused);
        }

        [Fact]
        public void FallingIntoTheGapStopsTheRunAndTheDeactivatorKillsJim()
        {
            var game = new Game().StartMission().WithoutRandomSpawns();
            // Without a tap Jim drops into the gap; below y -1.3 both containers have stopped, and
            // the lose popup follows within 2 seconds.
            Assert.True(game.Until(() => JimY < -1.3f, 20f));
            Assert.False(Moving("Container_Jim"));
            Assert.False(Moving("Container_Background"));
            Assert.True(game.Until(() => game.Text("ReviveTriesLeft") != null, 2f));
            Assert.Equal(0f, Game.Jim.Health);
        }

        [Fact]
        public void ReviveBringsJimBackUntilTheTriesAreUsedThenTheMissionRestarts()
        {
            var game = new Game().StartMission().WithoutRandomSpawns().Play("wait 1");
            // Each revive shows the tries left before it (3, 2, then 1) and brings Jim back at
            // full health, moving and unpaused.
            for (int tries = 3; tries > 0; tries--)
            {
                Kill();
                game.Play("wait 0.1");
                Assert.Equal(tries.ToString(), game.Text("ReviveTriesLeft"));
                game.Play("click LoseRevive", "wait 0.1");
                Assert.Null(game.Text("ReviveTriesLeft"));
                Assert.Equal(100f, Game.Jim.Health);
                Assert.True(Body.gameObject.activeSelf);
                Assert.True(Moving("Container_Jim"));
                Assert.False(Paused);
            }
            Assert.True(Body.Immortal);
            // Jim is immortal after the third revive; the kill only takes effect after this
            // 4-second wait.
            game.Play("wait 4");
            Kill();
            game.Play("wait 0.1");
            // With no tries left the popup shows 0; LoseRevive then closes it and
            // MissionController's timesContinue is back to 0.
            Assert.Equal("0", game.Text("ReviveTriesLeft"));
            game.Play("click LoseRevive");
            Assert.Null(game.Text("ReviveTriesLeft"));
            Assert.Equal(0, Game.Field<int>(MissionController.Instance, "timesContinue"));
        }

        [Fact]
        public void TheLosePopupsReplayAndHomeButtons()
        {
            var game = new Game().StartMission().Play("wait 1");
            Kill();
            game.Play("wait 0.1", "click LoseReplay");
            Assert.Equal("SnowLevelScene", game.Scene);
            Assert.Equal(100f, Game.Jim.Health);
            Assert.Null(game.Text("ReviveTriesLeft"));
            Kill();
            game.Play("wait 0.1", "click LoseHome");
            Assert.Equal("HomeScene", game.Scene);
        }

        [Fact]
        public void TheFinishShowsTheWinPopupSavesTheBestScoreAndOpensTheNextMission()
        {
            var game = new Game().StartMission().WithoutRandomSpawns();
            RunToTheFinish(game);
            int score = int.Parse(game.Text("WinScore"));
            // The score is the distance times 10, cut to an int: 70.36 units give 703.
            Assert.Equal((int)(Game.Jim.DistanceTraveled * 10), score);
            Assert.Equal("1", game.Text("WinMission"));
            // A run without revives earns all 3 gold stars; reloading from disk checks that the
            // score and the opened mission 2 were saved.
            Assert.Equal(3, game.Screen.Split('\n').Count(l => l.EndsWith("<star_gold>")));
            PlayerStatistic.Instance.Load();
            Assert.Equal(score, Game.Save.Mission1.Score);
            Assert.True(Game.Save.Mission2.IsOpened);

            game.Play("click WinHome");
            Assert.Equal(score.ToString(), game.Text("Score1"));
            Assert.Contains("[button PlayMission2]", game.Screen);
            PlayerStatistic.Instance.Load();
            Assert.Equal(score, Game.Save.Mission1.Score);
            Assert.True(Game.Save.Mission2.IsOpened);
        }

        [Fact]
        public void EachReviveCostsAStar()
        {
            var game = new Game().StartMission().WithoutRandomSpawns().Play("wait 1");
            Kill();
            game.Play("wait 0.1", "click LoseRevive", "wait 0.1");
            RunToTheFinish(game);
            // One revive leaves 2 gold stars and counts as one loss in MissionScore.
            Assert.Equal(2, game.Screen.Split('\n').Count(l => l.EndsWith("<star_gold>")));
            Assert.Equal(1, Game.Field<MissionScore>(MissionController.Instance, "_missionScore").NumberOfLoses);
        }

        [Fact]
        public void ALowerScoreKeepsTheBestAndTheWinButtonsReplayOrGoOn()
        {
            var game = Game.WithSave(save =>
            {
                save.Mission1.Score = 99999;
                save.NeedShowCartoon = false;
            }).StartMission().WithoutRandomSpawns();
            RunToTheFinish(game);
            Assert.Equal(99999, Game.Save.Mission1.Score);
            game.Play("click WinReplay");
            Assert.Equal("SnowLevelScene", game.Scene);
            Assert.Null(game.Text("WinScore"));
            // WinReplay reloaded the scene, so the random spawns are switched off again before the
            // second run.
            RunToTheFinish(game.WithoutRandomSpawns());
            game.Play("click WinNext", "wait 0.1");
            Assert.Equal("SnowLevelScene2", game.Scene);
        }

        [Fact]
        public void DyingInMissionTwentyFourEndsAsAWinWhoseThirdButtonRevives()
        {
            var game = Game.OpenMission(24).Play("wait 2");
            Assert.Equal("NightLevelScene6", game.Scene);
            Kill();
            game.Play("wait 0.1");
            // In mission 24 a death opens the NightMission popup instead of the revive popup, and
            // NightRevive brings Jim back.
            Assert.Equal("24", game.Text("NightMission"));
            Assert.Null(game.Text("ReviveTriesLeft"));
            game.Play("click NightRevive", "wait 0.1");
            Assert.Null(game.Text("NightMission"));
            Assert.Equal(100f, Game.Jim.Health);
            Assert.True(Moving("Container_Jim"));
        }

        [Fact]
        public void PauseOpensThePopupAndClosingItCountsDownBeforeResuming()
        {
            var game = new Game().StartMission().Play("wait 1", "click PauseButton");
            Assert.True(Paused);
            float x = JimX;
            game.Play("wait 1");
            Assert.Equal(x, JimX);
            game.Play("click PauseClose");
            // The countdown steps 3, 2, 1 about once a second while the game stays paused, then
            // play resumes.
            Assert.Equal("3", game.Text("Countdown"));
            game.Play("wait 1.2");
            Assert.Equal("2", game.Text("Countdown"));
            Assert.True(Paused);
            game.Play("wait 1");
            Assert.Equal("1", game.Text("Countdown"));
            game.Play("wait 1");
            Assert.Null(game.Text("Countdown"));
            Assert.False(Paused);
            Assert.True(JimX > x);

            game.Play("click PauseButton");
            var sources = Game.Sources;
            // Muting and unmuting during the pause must restart the music but leave the run sound
            // off.
            AudioEffectsController.Instance.SetMute(true);
            AudioEffectsController.Instance.SetMute(false);
            Assert.True(sources["_audioClipSnowMusic"].isPlaying);
            Assert.False(sources["_audioClipRun"].isPlaying);
            game.Play("click PauseClose", "wait 3.1");

            game.Play("click PauseButton", "click PauseReplay");
            Assert.Equal("SnowLevelScene", game.Scene);
            game.Play("click PauseButton", "click PauseHome");
            Assert.Equal("HomeScene", game.Scene);
        }
    }
}
