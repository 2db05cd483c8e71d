// Issue 3: ads and analytics off the device, through the game's own AdTool and AnalyticsTool.
using System;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AdsAnalyticsTests
    {
        [Fact]
        public void RewardedVideoShownWithAdToolReachesItsRewardCallback()
        {
            InProcess.Reset();
            AdTool.inst.Init();
            AdTool.inst.RequestDefault("test");
            // RunUntil returns whether its condition came true. The requested video has to report
            // that it is available before ShowVideo is called.
            Assert.True(InProcess.RunUntil(() => AdTool.inst.IsRewardAvaiable(false)));
            bool rewarded = false, closed = false;
            Assert.True(AdTool.inst.ShowVideo("test", () => rewarded = true, () => closed = true));
            // The test waits for the close callback and only then checks rewarded. So the reward
            // callback must already have run when the ad closed.
            Assert.True(InProcess.RunUntil(() => closed));
            Assert.True(rewarded);
        }

        [Fact]
        public void ABannerImpressionFromANativeThreadRunsTheShowCallbackOnTheMainThread()
        {
            InProcess.Reset();
            AdTool.inst.Init();
            var go = new GameObject("banner", typeof(RectTransform));
            go.SetActive(false);
            var ui = go.AddComponent<UGUINativeAdUI>();
            ui.root = go.GetComponent<RectTransform>();
            var banner = SimpleSingleton<AdManager.Banner>.GetSingleton();
            int shownOn = 0;
            banner.Show(ui, "test", () => shownOn = Environment.CurrentManagedThreadId);
            // The impression is raised on a second thread, which is joined before the loop is
            // pumped. The assertion below then requires the show callback to run on the test's own
            // thread, not this one.
            var native = new Thread(() => banner.OnBannerImpression("YOUR_BANNER_AD_UNIT_ID"));
            native.Start();
            native.Join();
            Assert.True(InProcess.RunUntil(() => shownOn != 0));
            Assert.Equal(Environment.CurrentManagedThreadId, shownOn);
        }

        [Fact]
        public void LaunchSendsTheBootEventsAndEventsWithTheirParametersToTalkingData()
        {
            using var game = new GamePlay();
            var output = game.Play();
            // Boot events APP_BOOT1 through APP_BOOT10 must each appear, each with an empty
            // parameter set.
            for (int i = 1; i <= 10; i++) Assert.Contains("TalkingData event APP_BOOT" + i + " {}", output);
            // Any AD_Request event name suffix is accepted, as long as its parameters begin with
            // an ad unit and source=launch.
            Assert.Matches(@"TalkingData event AD_Request\w* \{adunit=\w+, source=launch, ", output);
        }
    }
}
