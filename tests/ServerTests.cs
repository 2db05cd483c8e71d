// Issue 4: the game's servers: the remote config at the start, and MonkeySDK against stubs/Server.
using System;
using System.IO;
using ThirdInnerSdk;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Holds three tests: the first launches the game through GamePlay, the second parses a config
    /// string in-process, and the third drives MonkeySDK in-process against a server it starts
    /// itself.
    /// </summary>
    public class ServerTests
    {
        [Fact]
        public void TheStartFetchesTheRemoteConfigAndKeepsTheDefaultsWhenTheServerIsDown()
        {
            using var game = new GamePlay().WithServer();
            // Path.Combine with one argument returns DataDir + "-config.json" unchanged, so the
            // file sits beside the save folder rather than inside it, and Dispose does not remove
            // it.
            var config = Path.Combine(game.DataDir + "-config.json");
            // Changing defaultRate from 0.33 to 0.77 makes the value in the output prove the
            // served file was applied; if the shipped text differs, Replace changes nothing and
            // the assert below fails.
            File.WriteAllText(config, File.ReadAllText(game.Server.ConfigFile).Replace("\"defaultRate\": 0.33", "\"defaultRate\": 0.77"));
            game.Server.ConfigFile = config;
            var output = game.Play();
            Assert.Contains("json applied! defaultRate = 0.77", output);
            Assert.Contains("MonkeySDK Init enableRP = True", output);

            using var offline = new GamePlay();
            output = offline.Play();
            Assert.Contains("RequestRemoteConfig() return error", output);
            Assert.DoesNotContain("json applied", output);
            Assert.Contains("TalkingData event APP_BOOT10", output);
            File.Delete(config);
        }

        [Fact]
        public void ARemoteConfigWithoutMonkeyConfigIsStillApplied()
        {
            InProcess.Reset();
            // The JSON holds only intAdTimeDt, and the field must still be set.
            RemoteConfig.Init("{\"intAdTimeDt\": 30}");
            Assert.Equal(30, RemoteConfig.Instance.intAdTimeDt);
        }

        [Fact]
        public void LoginThenARewardQueriedAndPerformedAddsItsCreditToTheBalance()
        {
            var server = new GameServer.Server();
            server.Start(0);
            // Set in this process's environment for the in-process MonkeySDK and cleared in
            // finally, so later tests do not reach this server after it stops.
            Environment.SetEnvironmentVariable("GAME_SERVER", server.BaseUrl);
            try
            {
                InProcess.Reset();
                object account = null, queried = null, performed = null;
                // Each listener keeps the response of its operation, so RunUntil can poll until
                // that response arrives.
                Message.AddListener(OPERATION.START_USER_ACCOUNT, o => account = o);
                Message.AddListener(OPERATION.QUERY_REWARD, o => queried = o);
                Message.AddListener(OPERATION.PERFORM_REWARD, o => performed = o);
                MonkeySDK.inst.Login();
                Assert.True(InProcess.RunUntil(() => account != null));
                Assert.True(MonkeySDK.inst.isLogin);
                int before = MonkeySDK.inst.UserData.totalCash;

                MonkeySDK.inst.QueryReward();
                Assert.True(InProcess.RunUntil(() => queried != null));
                int credit = ((BaseResponseInfo)queried).credit;
                Assert.True(credit > 0);
                // Performed after the query, the reward must raise totalCash by exactly the
                // queried credit.
                MonkeySDK.inst.PerformReward();
                Assert.True(InProcess.RunUntil(() => performed != null));
                Assert.Equal(before + credit, MonkeySDK.inst.UserData.totalCash);
                Assert.Equal(before + credit, ((BaseResponseInfo)performed).totalCash);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", null);
                server.Stop();
            }
        }
    }
}
