/*
 * Takes the game from the splash screen into the home scene and checks what start-up reads and
 * writes: the loader bar, the save file in the test's save folder, how default, broken and invalid
 * saves are handled, the mission panels built from the save, and the sound toggle. Each test
 * builds a fresh Game, or seeds the save through Game.WithSave before home opens. It then reads
 * results back through Game.Save, PlayerStatistic.Instance and the screen text.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StartupTests
    {
        [Fact]
        public void SplashBarFillsToHundredThenHomeOpens()
        {
            // With toHome false the game stays on the splash scene, so the loader bar can be
            // sampled while it is still filling.
            var game = new Game(toHome: false);
            Assert.Equal("SplashScene", game.Scene);
            var bar = Game.Object("LoaderBar").GetComponent<Image>();
            game.Play("wait 1");
            // One second in, the bar is partly filled; it reaches exactly 1 only once home opens,
            // within three seconds.
            Assert.InRange(bar.fillAmount, 0.1f, 0.99f);
            Assert.True(game.Until(() => game.Scene == "HomeScene", 3f));
            Assert.Equal(1f, bar.fillAmount);
            game.NoErrors();
        }

        [Fact]
        public void ANewSaveHoldsDefaultsAndIsReadBackOnTheNextStart()
        {
            var game = new Game();
            string file = Path.Combine(game.SaveFolder, "PlayerStatistic.txt");
            Assert.True(File.Exists(file));
            Assert.True(Game.Save.Mission1.IsOpened);
            Assert.False(Game.Save.Mission2.IsOpened);

            Game.Save.CoinsAmount = 42;
            Game.Save.Mission2.IsOpened = true;
            PlayerStatistic.Instance.Save();
            // The in-memory value is zeroed after saving, so a 42 read back on the next start can
            // only come from the file.
            Game.Save.CoinsAmount = 0;
            new Game(saveFolder: game.SaveFolder);
            Assert.Equal(42, Game.Save.CoinsAmount);
            Assert.True(Game.Save.Mission2.IsOpened);
        }

        [Fact]
        public void ABrokenSaveThrowsAndKeepsTheLoadedData()
        {
            var game = new Game();
            PlayerStatisticData before = Game.Save;
            File.WriteAllText(Path.Combine(game.SaveFolder, "PlayerStatistic.txt"), "<Statistic><Music>");
            // The file ends mid-element, so loading it must throw and leave Game.Save as the same
            // object.
            Assert.ThrowsAny<InvalidOperationException>(() => PlayerStatistic.Instance.Load());
            Assert.Same(before, Game.Save);
        }

        [Fact]
        public void HomeShowsOpenedPanelsWithScoreAndLocksTheRest()
        {
            var game = Game.WithSave(save =>
            {
                save.Mission2.IsOpened = true;
                save.Mission2.Score = 120;
                save.CoinsAmount = 7;
            });
            // All 24 panels exist; the save only decides which show a play button, a score or a
            // lock.
            Assert.Equal(24, UnityEngine.Object.FindObjectsOfType<MissionPanel>().Length);
            string screen = game.Screen;
            Assert.Contains("[button PlayMission1]", screen);
            Assert.Contains("[button PlayMission2]", screen);
            Assert.Equal("120", game.Text("Score2"));
            Assert.DoesNotContain("PlayMission3]", screen);
            Assert.Contains("Lock3 <lock>", screen);
            Assert.DoesNotContain("Lock2 <", screen);
            Assert.Equal("7", game.Text("CoinsAmount"));
        }

        [Fact]
        public void ASaveWithMissionOneLockedIsResetToDefaults()
        {
            var game = Game.WithSave(save =>
            {
                save.Mission1.IsOpened = false;
                save.CoinsAmount = 500;
            });
            // A save with the first mission locked is replaced by defaults, which also drops the
            // 500 coins to 0.
            Assert.True(Game.Save.Mission1.IsOpened);
            Assert.Equal(0, Game.Save.CoinsAmount);
            Assert.Contains("[button PlayMission1]", game.Screen);
            // Reloading still gives an opened first mission, so the defaults were written back to
            // the file.
            PlayerStatistic.Instance.Load();
            Assert.True(Game.Save.Mission1.IsOpened);

            // The private listener list must hold exactly one entry, so the play button is not
            // wired twice.
            Assert.Single(Game.Field<System.Collections.Generic.List<UnityEngine.Events.UnityAction>>(Game.Object("PlayMission1").GetComponent<UnityEngine.UI.Button>().onClick, "_listeners"));
            // The label is captured before the mission starts, and a later wallet change must
            // leave it at 0.
            var homeCoins = Game.Object("CoinsAmount").GetComponent<TMPro.TextMeshProUGUI>();
            game.StartMission();
            Wallet.Instance.Update(5, amount => { }, () => { });
            Assert.Equal("0", homeCoins.text);
        }

        [Fact]
        public void SoundToggleFlipsSavesMutesAndSwapsTheSprite()
        {
            var game = new Game();
            var music = Game.Sources["_audioClipHomeSceneMusic"];
            Assert.True(music.isPlaying);
            game.Play("click SoundButton");
            Assert.False(Game.Save.Music);
            Assert.False(music.isPlaying);
            Assert.Contains("SoundButton <sound_off>", game.Screen);
            // Reading the file back confirms that muting was saved, not only set in memory.
            PlayerStatistic.Instance.Load();
            Assert.False(Game.Save.Music);

            game.Play("click SoundButton");
            Assert.True(Game.Save.Music);
            Assert.True(music.isPlaying);
            Assert.Contains("SoundButton <sound_on>", game.Screen);
        }

        [Fact]
        public void AMutedSaveStartsHomeMuted()
        {
            var game = Game.WithSave(save => save.Music = false);
            Assert.Contains("SoundButton <sound_off>", game.Screen);
            Assert.DoesNotContain(Game.Sources.Values, s => s.isPlaying);
        }
    }
}
