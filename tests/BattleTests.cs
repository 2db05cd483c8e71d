// Issue 9: battle mode through the Home entry: the rival list, grabs and revenges, the history, the heartbeat's notice.
using System.Linq;
using Xunit;

namespace Tests
{
    public class BattleTests
    {
        /// <summary>
        /// A game whose first run (straight into level 1) won that level, so that it starts at Home. The server's
        /// rivals come in a fixed order: the 1st wins 2.37, the 3rd is a loss.
        /// </summary>
        static GamePlay AtHome(int triesADay = 5)
        {
            var game = new GamePlay();
            game.Play(GamePlay.FindSpots().ToArray());
            game.WithServer().Server.DayCount = triesADay;
            return game;
        }

        [Fact]
        public void AGrabAndARevengeArePlayedAndShowInTheHistory()
        {
            using var game = AtHome();
            var output = game.Play("tap btnRedBattle/btn", "screen",
                "tap BattleItem(Clone)/btnBattle#1", "tap btnPause", "screen", "tap btnOk",
                "wait 700", "screen", "tap btnOk",
                "tap tgRevenge", "tap RevengeItem(Clone)/btnBattle#1", "tap btnPause", "screen", "tap btnOk",
                "tap btnHistory", "screen");
            var screens = output.Split("> screen");
            Assert.Contains("BattleItem(Clone)/txtName \"玩家20005\"", screens[1]);
            Assert.Contains("battleCnt \"今日剩余抢夺次数:5\"", screens[1]);
            // The won grab: its credit in the dialog and the balance, one try used.
            Assert.Contains("BattleWinView/txtContent \"+2.37元\"", screens[2]);
            Assert.Contains("battleCnt \"今日剩余抢夺次数:4\"", screens[2]);
            Assert.Contains("btnRedPackage/txt \"2.37元\"", screens[2]);
            // The heartbeat tells that the rival grabbed half of it back.
            Assert.Contains("BattleNotifyView/txtContent \"您在世界抢夺中被<r>玩家20001抢走了1.18元\"", screens[3]);
            Assert.Contains("btnRedPackage/txt \"1.19元\"", screens[3]);
            // The revenge wins it back; the row is locked.
            Assert.Contains("BattleWinView/txtContent \"+1.18元\"", screens[4]);
            Assert.Contains("RevengeItem(Clone)/txtBtnBattle \"已抢回\"", screens[4]);
            Assert.DoesNotContain("RevengeItem(Clone)/btnBattle", screens[4]);
            Assert.Contains("btnRedPackage/txt \"2.37元\"", screens[4]);
            var history = GamePlay.LastScreen(output);
            Assert.Contains("BattleHistoryView/historyTxt \"抢夺成功总次数: 1\"", history);
            Assert.Contains("HistoryItem(Clone)/txtMoney \"+2.37元\"", history);
            Assert.Contains("HistoryItem(Clone)/txtMoney \"+1.18元\"", history);
        }

        [Fact]
        public void ListsShowEveryEntryOfAReplyThatFollowsAShorterOne()
        {
            using var game = AtHome();
            var server = game.Server;
            // Two won grabs, each grabbed back and told by a heartbeat: two rows in each history list. Then shorter
            // replies (a new rival group by video, the lists reloaded), then full ones again.
            var output = game.Play("tap btnRedBattle/btn",
                "tap BattleItem(Clone)/btnBattle#1", "tap btnPause", "tap btnOk",
                "tap BattleItem(Clone)/btnBattle#1", "tap btnPause", "tap btnOk",
                "wait 700", "tap btnOk", "wait 700", "tap btnOk", "tap tgRevenge", "tap btnHistory", "screen",
                (System.Action)(() => { server.RivalsPerGroup = 3; server.HistoryLength = 1; }),
                "tap BattleHistoryView/mCloseBtn", "tap btnHistory", "screen", "tap BattleHistoryView/mCloseBtn",
                "tap tgBattle", "tap btnChange", "screen", "tap tgRevenge", "screen",
                (System.Action)(() => { server.RivalsPerGroup = 5; server.HistoryLength = 50; }),
                "tap tgBattle", "tap btnChange", "screen", "tap tgRevenge", "tap btnHistory", "screen");
            // Rows counted per screen: rivals, revenges, grabs in the history.
            var counts = GamePlay.Screens(output).Select(screen => string.Join(" ",
                new[] { "BattleItem", "RevengeItem", "HistoryItem" }.Select(row => GamePlay.Count(screen, row + @"\(Clone\)/txtName")))).ToList();
            Assert.Equal(new[] { "0 2 2", "0 2 1", "3 0 0", "0 1 0", "5 0 0", "0 2 2" }, counts);
        }

        [Fact]
        public void ALostGrabUsesATryAndWithNoneLeftAfterARestartAGrabIsRefused()
        {
            using var game = AtHome(triesADay: 1);
            var output = game.Play("tap btnRedBattle/btn", "tap BattleItem(Clone)/btnBattle#3", "tap btnPause", "screen");
            Assert.Contains("BattleFailedView", GamePlay.LastScreen(output));
            Assert.Contains("battleCnt \"今日剩余抢夺次数:0\"", GamePlay.LastScreen(output));
            Assert.Contains("btnRedPackage/txt \"0.00元\"", GamePlay.LastScreen(output));

            output = game.Play("tap btnRedBattle/btn", "tap BattleItem(Clone)/btnBattle#1", "screen");
            Assert.Contains("Tip:抢夺次数已用尽", output);
            Assert.Contains("battleCnt \"今日剩余抢夺次数:0\"", GamePlay.LastScreen(output));
            Assert.DoesNotContain("BattleGameView", GamePlay.LastScreen(output));
        }
    }
}
