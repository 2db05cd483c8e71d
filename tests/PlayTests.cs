// Issue 6: playing a level — spots found, wrong taps, the clock, hints, the result screen, Next and energy.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlayTests
    {
        const string Game = "CanvasRoot/GameView/";
        const string Result = "CanvasRoot/LevelCompleteView/";
        const string Home = "CanvasRoot/HomeView/";

        static string Spot(string picture, int n) => picture + "/image/SpotButton(Clone)#" + n;

        static string[] Commands(params IEnumerable<string>[] parts) => parts.SelectMany(p => p).ToArray();

        /// <summary>The countdown shown on a screen, in seconds.</summary>
        static int Clock(string screen)
        {
            var m = Regex.Match(screen, Regex.Escape(Game + "txtTime") + " \"(\\d+):(\\d+)\"");
            Assert.True(m.Success, "no clock in: " + screen);
            return int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value);
        }

        /// <summary>The screen lines of each spot of a picture, in spot order.</summary>
        static List<string> SpotsOf(string screen, string picture)
        {
            var spots = new List<string>();
            foreach (var line in screen.Split('\n').Where(l => l.Contains("/" + picture + "/image/SpotButton(Clone)")))
                if (line.Contains("[button")) spots.Add(line); else spots[spots.Count - 1] += "\n" + line;
            return spots;
        }

        [Fact]
        public void LevelCompletedByTappingItsSpotsOpensTheResultScreenAndSavesProgress()
        {
            using var game = new GamePlay();
            var screen = GamePlay.LastScreen(game.Play(Commands(GamePlay.FindSpots(5), new[] { "screen" })));
            Assert.Contains(Result + "succeedGo/Text \"过关!\"", screen);
            Assert.Contains(Result + "txtLevelName \"第1关\"", screen);
            // A spot found in either picture is marked in both, and in the row.
            Assert.All(SpotsOf(screen, "item1").Concat(SpotsOf(screen, "item2")), s => Assert.Contains("click <spot_found>", s));
            Assert.Equal(10, SpotsOf(screen, "item1").Count + SpotsOf(screen, "item2").Count);
            Assert.Equal(5, GamePlay.Count(screen, Regex.Escape("clickPoint/SpotToggle(Clone) [toggle on]")));

            // Kept: the next launch stays on Home (guide done), the win gave back the energy the level took,
            // and Start plays level 2.
            var output = game.Play("screen", "tap btn_start", "screen");
            var screens = GamePlay.Screens(output);
            Assert.Contains(Home + "playerInfoUI/vitTxt \"5\"", screens[0]);
            Assert.Contains(Game + "txtTitle \"第2关\"", screens[1]);
            Assert.Contains("GameQUICKSPOT/item1/image <Park-2-1>", screens[1]);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void WrongTapCostsTenSecondsButNothingDuringTheGuide()
        {
            using var game = new GamePlay();
            var screens = GamePlay.Screens(game.Play(Commands(
                new[] { "screen", "tap item1", "screen" }, GamePlay.FindSpots(5), new[] { "tap btnNext", "wait 2", "screen", "tap item1", "screen" })));
            // Each command lets a second of play pass.
            Assert.Equal(1, Clock(screens[0]) - Clock(screens[1]));
            Assert.Equal(11, Clock(screens[2]) - Clock(screens[3]));
        }

        [Fact]
        public void RunningOutOfTimeWarnsAtThirtySecondsThenOpensTheResultAsATimeoutAndContinueAddsAMinute()
        {
            using var game = new GamePlay();
            var output = game.Play("wait 125", "screen", "tap btnAdContinueGame", "screen");
            Assert.Equal(1, GamePlay.Count(output, "play audio alarm"));
            var screens = GamePlay.Screens(output);
            Assert.Contains(Result + "failedGo/Text \"时间到!\"", screens[0]);
            Assert.DoesNotContain("succeedGo", screens[0]);
            Assert.Contains(Result + "failedGo/btnAdContinueGame [button]", screens[0]);
            // The video pays out at once: the round goes on with 60 seconds, one of them played.
            Assert.DoesNotContain(Result, screens[1]);
            Assert.Equal(59, Clock(screens[1]));
        }

        [Fact]
        public void LastSpotFoundInTheFinalSecondCompletesTheLevelOnceAsAWin()
        {
            using var game = new GamePlay();
            // Level 2, whose start does not wait on the launch's requests.
            var output = game.Play(Commands(GamePlay.FindSpots(5), new[] { "tap btnNext", "wait 2" },
                GamePlay.FindSpots(4).SkipLast(1), new[] { "wait 113", "screen" }, GamePlay.FindSpots(5).Skip(4), new[] { "screen" }));
            var screens = GamePlay.Screens(output);
            Assert.Equal(1, Clock(screens[0]));
            // The clock stops while the finish effects play, so it never runs out under them.
            Assert.Equal(2, GamePlay.Count(output, "TalkingData event GameFinish "));
            Assert.DoesNotContain("isTimeout=True", output);
            Assert.Contains(Result + "succeedGo/Text \"过关!\"", screens[1]);
        }

        [Fact]
        public void CoinsFlyOnTheShownPanelWhichGoesAfterTheLastArrives()
        {
            InProcess.Reset();
            // With sound effects off, so that no collect loop plays.
            AudioManager.IsMuted = true;
            var fly = new GameObject("FlyPanel", typeof(RectTransform)).AddComponent<FlyPanelController>();
            fly.panelLevel1 = new GameObject("panelLevel1", typeof(RectTransform));
            fly.panelLevel1.transform.SetParent(fly.transform);
            for (int i = 0; i < 3; i++) new GameObject("coin", typeof(RectTransform)).transform.SetParent(fly.panelLevel1.transform);
            var shown = new List<bool>();
            fly.showAnim(Vector3.zero, Vector3.one, Vector3.one * 2, FlyPanelController.FlyLevel.Level_1, (coin, time) => shown.Add(fly.gameObject.activeSelf));
            Assert.True(InProcess.RunUntil(() => shown.Count == 3));
            Assert.All(shown, Assert.True);
            Assert.True(InProcess.RunUntil(() => !fly.gameObject.activeSelf));
        }

        [Fact]
        public void AutoPanOfAZoomedPictureStopsAtItsSpot()
        {
            InProcess.Reset();
            var item = new GameObject("item1", typeof(RectTransform)).AddComponent<Games.Quickspot.GameItem>();
            EngineHost.Fill(item);
            item.prefab = new GameObject("SpotButton", typeof(RectTransform), typeof(BtnItme));
            EngineHost.Fill(item.prefab.GetComponent<BtnItme>());
            item.image.rectTransform.sizeDelta = new Vector2(1000, 800);
            item.Init(new[] { new ixlenia.ConfigRect { x = 600, y = 300, w = 50, h = 50 } }, "none", "Park");
            item.SetScale(2, false);
            item.Move(0);
            for (int i = 0; i < 10; i++) EngineHost.Frame();
            // The spot sits at (100, 100): at 200% the picture pans to its target (200, 200) and stays, inside its (500, 400) limits.
            Assert.Equal(new Vector3(200, 200, 0), item.image.transform.localPosition);
        }

        [Fact]
        public void HintGuidesToAnUnfoundSpotFreeFirstThenByVideo()
        {
            using var game = new GamePlay();
            var output = game.Play(Commands(GamePlay.FindSpots(5), new[]
            {
                "tap btnNext", "wait 2", "tap " + Spot("item1", 1), "tap btnHint", "screen",
                "tap " + Spot("item2", 2), "screen", "tap btnHint", "screen",
            }));
            var screens = GamePlay.Screens(output);
            var spots = SpotsOf(screens[0], "item1");
            Assert.Contains("click <spot_found>", spots[0]);
            Assert.DoesNotContain("guide", spots[0]);
            Assert.Contains("guide <spot_guide>", spots[1]);
            Assert.Single(SpotsOf(screens[0], "item2"), s => s.Contains("guide <spot_guide>"));
            // The hint is off while its guide shows; finding the guided spot brings it back, now for a video.
            Assert.DoesNotContain("btnHint", screens[0]);
            Assert.Contains(Game + "gameBtns/btnHint/adIcon <icon_video>", screens[1]);
            Assert.Contains("guide <spot_guide>", SpotsOf(screens[2], "item1")[2]);
            Assert.True(output.IndexOf("hint FreeHint") < output.IndexOf("hint reward_video"));
        }

        [Fact]
        public void NextPlaysTheFollowingLevelIntoTheNextWorldAndOnPastTheLastConfiguredOne()
        {
            using var game = new GamePlay();
            var levels = Enumerable.Range(1, 10).Select(_ => Commands(GamePlay.FindSpots(5), new[] { "tap btnNext", "wait 2", "screen" }));
            var output = game.Play(Commands(levels.SelectMany(l => l), GamePlay.FindSpots(3), new[] { "screen" }));
            var screens = GamePlay.Screens(output);
            var pictures = new[] { "Park-2", "Park-3", "Park-4", "Park-5", "Street-1", "Street-2", "Street-3", "Street-4", "Street-5" };
            for (int i = 0; i < pictures.Length; i++)
                Assert.Contains("GameQUICKSPOT/item1/image <" + pictures[i] + "-1>", screens[i]);
            // After the last configured level comes a generated one in the last world, with 3 spots to find.
            Assert.Contains(Game + "txtTitle \"第6关\"", screens[9]);
            Assert.Equal(3, GamePlay.Count(screens[9], Regex.Escape("clickPoint/SpotToggle(Clone) [toggle off]")));
            Assert.Contains(Result + "succeedGo/Text \"过关!\"", screens[10]);
            Assert.Contains(Result + "txtLevelName \"第6关\"", screens[10]);
        }

        [Fact]
        public void WithNoEnergyStartingALevelSendsThePlayerHome()
        {
            using var game = new GamePlay();
            // Five timed-out starts of level 1 spend the five energy; then Restart refuses.
            var commands = new List<string> { "wait 125" };
            for (int i = 0; i < 4; i++) commands.AddRange(new[] { "tap btnReStart", "wait 125" });
            var output = game.Play(Commands(commands, new[] { "tap btnReStart", "screen" }));
            Assert.Equal(5, GamePlay.Count(output, "play game QUICKSPOT 1 0"));
            Assert.Contains("TipView/panel/contextTxt \"体力不足!\"", GamePlay.LastScreen(output));

            output = game.Play("tap btn_world", "tap group/1", "wait 2", "screen");
            Assert.Contains("game_back_home_Vit Empty", output);
            var screen = GamePlay.LastScreen(output);
            Assert.Contains(Home + "btn_start", screen);
            Assert.DoesNotContain(Game, screen);
        }
    }
}
