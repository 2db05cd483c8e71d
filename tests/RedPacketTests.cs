// Issue 8: red packets against stubs/Server: offered at a found spot, at the result screen (by the fly-in) and from the button; opened, saved, withdrawn, and listed in the history.
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class RedPacketTests
    {
        const string Button = "GameQUICKSPOT/redPackageBtn/btn";

        /// <summary>
        /// A first run plays level 1; the free first packet is offered at the 2nd, 3rd or 4th spot found (the trigger
        /// is random), once a stage, so after four spots it is on the screen.
        /// </summary>
        static readonly string[] FourSpots = Enumerable.Range(1, 4).Select(i => "tap item1/image/SpotButton(Clone)#" + i).ToArray();

        static string[] Then(string[] first, params string[] more) => first.Concat(more).ToArray();

        /// <summary>The back key puts the free packet off (and asks whether to quit the level: no); the last spot ends the level.</summary>
        static readonly string[] PutOffThenFinish = Then(FourSpots, "key Escape", "tap btnCenter", "tap item1/image/SpotButton(Clone)#5");

        /// <summary>A game with the server, offering packets at the result screen from level 1 on (the shipped config says 50, past the last level).</summary>
        static GamePlay WithPacketsAtTheResult()
        {
            var game = new GamePlay().WithServer();
            var config = Path.Combine(game.DataDir, "remote_config.json");
            Directory.CreateDirectory(game.DataDir);
            File.WriteAllText(config, File.ReadAllText(game.Server.ConfigFile).Replace("\"levelLimitFinishLevelRed\": 50", "\"levelLimitFinishLevelRed\": 1"));
            game.Server.ConfigFile = config;
            return game;
        }

        [Fact]
        public void PutOffFreePacketFliesIntoTheResultButtonWhichOpensItAndSavesItsCredit()
        {
            using var game = WithPacketsAtTheResult();
            var output = game.Play(Then(PutOffThenFinish, "wait 4", "screen", "tap LevelCompleteView/redPackageBtn/btn", "screen",
                "tap openRedPackageBtn", "screen", "tap okBtn", "screen", "tap withdrawBtn", "screen"));
            var screens = output.Split("> screen");
            Assert.Contains("RedPacketManager::TryShowRedPacket fly", output);
            Assert.DoesNotContain("RedPackageFly", screens[1]);
            Assert.Contains("LevelCompleteView/redPackageBtn/imageCanOpen <btn_can_open>", screens[1]);
            // Still the free packet: the new-player title, no video, no close.
            Assert.Contains("RedPackageView1/titleImage <title_new_user>", screens[2]);
            Assert.DoesNotContain("RedPackageView1/adIcon", screens[2]);
            Assert.DoesNotContain("RedPackageView1/closeBtn", screens[2]);
            // The server offers a quarter of the 100.00 threshold; saved, it is the balance.
            Assert.Contains("RedPackageView2/txt \"25.00元\"", screens[3]);
            Assert.Contains("RedPackageView3/alreadtTxt \"25.00元已存入\"", screens[4]);
            Assert.Contains("RedPackageView3/balanceTxt \"25.00元\"", screens[4]);
            Assert.Contains("LevelCompleteView/redPackageBtn/txt \"25.00元\"", screens[4]);
            // Below the threshold, withdrawing only tells it.
            Assert.Contains("RedDialogView/txtContent \"红包余额达到100.00元方可提现\"", screens[5]);
            Assert.DoesNotContain("RedPackageView5", screens[5]);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void APacketTappedInFlightOpensAndTheButtonDoesNotOfferItAgain()
        {
            using var game = WithPacketsAtTheResult();
            // The packet put off flies in at the result screen; it is tapped while still in flight.
            var output = game.Play(Then(PutOffThenFinish, "wait 2", "screen", "tap RedPackageFly/rootObj/openButton", "wait 2", "screen"));
            var screens = GamePlay.Screens(output);
            Assert.Contains("RedPackageFly/rootObj/openButton", screens[0]);
            Assert.Contains("RedPackageView1/titleImage <title_new_user>", screens[1]);
            Assert.DoesNotContain("RedPackageFly", screens[1]);
            Assert.DoesNotContain("LevelCompleteView/redPackageBtn/imageCanOpen", screens[1]);
        }

        [Fact]
        public void AfterTheFreePacketTheButtonOffersTheNextForAVideo()
        {
            using var game = new GamePlay().WithServer();
            var output = game.Play(Then(FourSpots, "tap openRedPackageBtn", "tap okBtn", "tap continueBtn", "screen",
                "tap " + Button, "screen", "tap openRedPackageBtn", "screen", "tap okBtn", "screen"));
            var screens = output.Split("> screen");
            Assert.Contains(Button.Replace("/btn", "/imageCanOpen") + " <btn_can_open>", screens[1]);
            Assert.Contains("RedPackageView1/titleImage <title_normal>", screens[2]);
            Assert.Contains("RedPackageView1/adIcon <ad_icon>", screens[2]);
            Assert.Contains("RedPackageView1/closeBtn [button]", screens[2]);
            // The video pays out before the server's offer comes: a quarter of what 25.00 lacks of 100.00.
            Assert.Contains("Red OnReward", output);
            Assert.Contains("RedPackageView2/txt \"18.75元\"", screens[3]);
            Assert.Contains("RedPackageView3/balanceTxt \"43.75元\"", screens[4]);
            // Closing the balance screen is counted for the interstitial rule, and kept.
            Assert.Contains("i\tcall_UserCloseRedPacketAfterRewarded\t1", File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.txt")));
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void AVideoPacketWhoseOfferFailsIsNotOfferedAtTheLastOnesCredit()
        {
            using var game = new GamePlay().WithServer();
            // The free packet is saved; then the server is gone, so the next packet's offer fails after its video.
            var output = game.Play(Then(FourSpots, "tap openRedPackageBtn", "tap okBtn", "tap continueBtn")
                .Append<object>((System.Action)game.Server.Stop).Concat(new[] { "tap " + Button, "tap openRedPackageBtn", "screen" }).ToArray());
            Assert.Contains("Red OnReward", output);
            Assert.DoesNotContain("RedPackageView2", GamePlay.LastScreen(output));
        }

        [Fact]
        public void AtTheThresholdTheFormSendsTheWithdrawalWhichTheHistoryLists()
        {
            using var game = new GamePlay().WithServer();
            game.Play(Then(FourSpots, "tap openRedPackageBtn", "tap okBtn"));
            game.Server.RedrawThreshold = 2500;
            var output = game.Play("tap " + Button, "tap withdrawBtn", "screen", "tap continueBtn", "screen",
                "type zfbIF pay@example.com", "type nameIF 张三", "tap continueBtn", "screen", "tap btnOk", "screen");
            var screens = output.Split("> screen");
            Assert.Contains("RedPackageView5/hintTxt \"恭喜提现25元\"", screens[1]);
            Assert.Contains("TipView/panel/contextTxt \"请输入支付宝账号\"", screens[2]);
            Assert.Contains("DialogView/btnOk/txtOk \"确定\"", screens[3]);
            Assert.Contains("TipView/panel/contextTxt \"提现成功,正在审核中\"", screens[4]);
            Assert.DoesNotContain("RedPackageView5", screens[4]);
            // Paid at the next login: the balance screen offers the history, which lists the withdrawal.
            output = game.Play("tap " + Button, "screen", "tap historyBtn", "screen");
            Assert.Contains("RedPackageView3/balanceTxt \"0.00元\"", output.Split("> screen")[1]);
            var history = GamePlay.LastScreen(output);
            Assert.Contains("RD00001001/orderTxt \"订单号：RD00001001\"", history);
            Assert.Contains("RD00001001/valueTxt \"25元\"", history);
            Assert.DoesNotContain("[Exception]", output);
        }
    }
}
