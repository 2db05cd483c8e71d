// Issue 7: world and level select from Home — the worlds' names, locks, and the level a choice plays.
using System.Linq;
using Xunit;

namespace Tests
{
    public class WorldSelectTests
    {
        /// <summary>
        /// These are path prefixes, matched against lines of the screen dumps.
        /// </summary>
        const string Worlds = "CanvasRoot/WorldSelectView/";
        const string Levels = "CanvasRoot/LevelSelectView/";
        const string Game = "CanvasRoot/GameView/";

        [Fact]
        public void AfterLevelOneALockedWorldOnlyTellsWhyAndTheFirstWorldPlaysItsNextLevel()
        {
            using var game = new GamePlay();
            // Playing the find-spots script finishes level 1 before world select is opened.
            game.Play(GamePlay.FindSpots().ToArray());
            // The guide is done, so the start stays on Home.
            var output = game.Play("tap btn_world", "screen", "tap group/2", "screen", "tap group/1", "wait 2", "screen");
            // In order, the screens are world select, the screen after tapping the locked second
            // world, and the screen two seconds after tapping the first world.
            var screens = GamePlay.Screens(output);
            Assert.Contains(Worlds + "group/1/name \"公园\"", screens[0]);
            Assert.Contains(Worlds + "group/1/text_star \"1/5\"", screens[0]);
            Assert.DoesNotContain(Worlds + "group/1/lock", screens[0]);
            Assert.Contains(Worlds + "group/2/name \"街道\"", screens[0]);
            // The second world stays locked and shows the star count it needs.
            Assert.Contains(Worlds + "group/2/lock/txt_unlock_star \"12\"", screens[0]);

            Assert.Contains("TipView/panel/contextTxt \"当前关卡未解锁,请挑战关卡或每日挑战获得星星以解锁更多关卡!\"", screens[1]);
            // The tip appears over world select, which stays open.
            Assert.Contains(Worlds + "group/2", screens[1]);
            // Only the first world's tap plays, and an unfinished world goes straight on to its next level.
            Assert.Equal(1, GamePlay.Count(output, "play game "));
            // Levels are counted from 0, as level 1 plays as "1 0", so "1 1" is the second level,
            // and the title on the next screen carries 2.
            Assert.Contains("play game QUICKSPOT 1 1", output);
            Assert.Contains(Game + "txtTitle \"第2关\"", screens[2]);
            Assert.DoesNotContain(Worlds, screens[2]);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void AFinishedWorldOpensItsLevelsUnderItsNameAndTheChosenLevelPlays()
        {
            using var game = new GamePlay();
            // Levels 1 to 4 are each cleared and then followed by Next and a two-second wait; the
            // fifth is only cleared, so all five levels of the first world are done.
            var world = Enumerable.Range(1, 5).SelectMany(i => i < 5 ? GamePlay.FindSpots().Concat(new[] { "tap btnNext", "wait 2" }) : GamePlay.FindSpots());
            game.Play(world.ToArray());
            // The level button is named by its full path because world select also has group
            // children.
            var output = game.Play("tap btn_world", "screen", "tap group/1", "screen", "tap " + Levels + "group/3", "wait 2", "screen");
            var screens = GamePlay.Screens(output);
            Assert.Contains(Worlds + "group/1/text_star \"5/5\"", screens[0]);
            Assert.Contains(Levels + "title \"公园\"", screens[1]);
            for (int n = 1; n <= 5; n++)
                Assert.Contains(Levels + "group/" + n + "/img_bg/Text \"" + n + "\"", screens[1]);
            // No level in a finished world shows img_unlock.
            Assert.DoesNotContain("img_unlock", screens[1]);
            // Choosing group/3 plays index 2, which is the third level, matching the title and the
            // image shown in GameQUICKSPOT.
            Assert.Contains("play game QUICKSPOT 1 2", output);
            Assert.Contains(Game + "txtTitle \"第3关\"", screens[2]);
            Assert.Contains("GameQUICKSPOT/item1/image <Park-3-1>", screens[2]);
            // Level select is closed once the game starts.
            Assert.DoesNotContain(Levels, screens[2]);
            Assert.DoesNotContain("[Exception]", output);
        }
    }
}
