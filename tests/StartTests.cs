// Issue 5: the start — from the first scene through the player's scene set-up to Home, its energy, sound and the save.
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        const string Home = "CanvasRoot/HomeView/";

        /// <summary>
        /// A new player (5 energy, guide not done) goes from each start straight into level 1, which takes one
        /// saved energy; after five starts none is left and the start stays on Home.
        /// </summary>
        static void SpendTheStartingEnergy(GamePlay game)
        {
            for (int i = 0; i < 5; i++)
            {
                var output = game.Play("screen");
                Assert.Contains("play game QUICKSPOT 1 0", output);
                Assert.DoesNotContain(Home, GamePlay.LastScreen(output));
            }
        }

        [Fact]
        public void StartsBeforeTheGuideSpendTheSavedEnergyOnLevelOneThenHomeShowsItAndStartTellsWhy()
        {
            using var game = new GamePlay();
            SpendTheStartingEnergy(game);
            var output = game.Play("screen", "tap btn_start", "screen");
            Assert.Contains(Home + "playerInfoUI/vitTxt \"0\"", GamePlay.LastScreen(output.Substring(0, output.IndexOf("> tap"))));
            var screen = GamePlay.LastScreen(output);
            Assert.Contains(Home + "btn_start", screen);
            Assert.Contains("TipView/panel/contextTxt \"体力不足!\"", screen);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void VideoGivesOneEnergyThatStartSpendsOnTheCurrentLevel()
        {
            using var game = new GamePlay();
            SpendTheStartingEnergy(game);
            var output = game.Play("tap btnAddVit", "screen", "tap btn_start", "screen");
            Assert.Contains(Home + "playerInfoUI/vitTxt \"1\"", GamePlay.LastScreen(output.Substring(0, output.IndexOf("> tap btn_start"))));
            Assert.Contains("play game QUICKSPOT 1 0", output);
            Assert.DoesNotContain(Home, GamePlay.LastScreen(output));
        }

        [Fact]
        public void MuteSwitchesSilenceTheSoundsAndAreKeptAfterRestart()
        {
            using var game = new GamePlay();
            SpendTheStartingEnergy(game);
            // Each tap's button sound plays before its switch acts; once sound is muted, Start's is silent.
            var output = game.Play("tap btnMusic", "tap btnSound", "tap btn_start", "screen");
            Assert.Equal(3, GamePlay.Count(output, "play audio audio_btn"));
            Assert.Equal(2, GamePlay.Count(output, "AudioSource play audio_btn"));
            output = game.Play("screen");
            var screen = GamePlay.LastScreen(output);
            Assert.Contains(Home + "btnSound/closeGo <sound_off>", screen);
            Assert.Contains(Home + "btnMusic/closeGo <music_off>", screen);
            Assert.DoesNotContain("AudioSource play audio_", output);
        }

        [Fact]
        public void EnergyComesBackOnePerWholeMinuteAway()
        {
            using var game = new GamePlay();
            SpendTheStartingEnergy(game);
            // The player is away a minute and a bit: the saved recovery clock is set back 65 seconds.
            var save = Path.Combine(game.DataDir, "prefs.json");
            File.WriteAllText(save, Regex.Replace(File.ReadAllText(save), @"(lastRecoverVitTime\\"":)(\d+)",
                m => m.Groups[1].Value + (long.Parse(m.Groups[2].Value) - 65)));
            Assert.Contains("play game QUICKSPOT 1 0", game.Play("screen"));
            Assert.Contains(Home + "playerInfoUI/vitTxt \"0\"", GamePlay.LastScreen(game.Play("screen")));
        }

        [Fact]
        public void ASavedTimeInMillisecondsReadsBackExactly()
        {
            InProcess.Reset();
            HPrefs.SetValue(HPrefs.KEY_LAST_GOT_TIMEREWARD, 1700000000123L);
            Assert.Equal(1700000000123L, HPrefs.GetValue<long>(HPrefs.KEY_LAST_GOT_TIMEREWARD));
        }

        [Fact]
        public void AnUntranslatedKeyIsShownAsItself()
        {
            Assert.Equal("Level 2", MultiHelper.GetString("Level 2"));
        }
    }
}
