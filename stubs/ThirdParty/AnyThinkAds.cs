// Stand-in for the AnyThink (TopOn) ads SDK, namespace AnyThinkAds.Api: a banner service that has no ads to give (every load answers "no fill").
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public interface ATBannerAdListener
    {
        void onAdLoad(string unitId);
        void onAdLoadFail(string unitId, string code, string message);
        void onAdImpress(string unitId, ATCallbackInfo callbackInfo);
        void onAdClick(string unitId, ATCallbackInfo callbackInfo);
        void onAdAutoRefresh(string unitId, ATCallbackInfo callbackInfo);
        void onAdAutoRefreshFail(string unitId, string code, string message);
        void onAdClose(string unitId);
        void onAdCloseButtonTapped(string unitId, ATCallbackInfo callbackInfo);
    }

    /// <summary>
    /// Empty in this stub, while the AnyThink SDK's callback info carries details about the ad
    /// event.
    /// </summary>
    public class ATCallbackInfo { }

    public class ATNativeItemProperty { }

    public class ATSize
    {
        public int width, height;
        public bool usesPixel;
        public ATSize(int width, int height, bool usesPixel) { this.width = width; this.height = height; this.usesPixel = usesPixel; }
    }

    public static class ATBannerAdLoadingExtra
    {
        public const string kATBannerAdLoadingExtraBannerAdSizeStruct = "banner_ad_size_struct";
        public const string kATBannerAdShowingPisitionBottom = "bottom";
    }

    public class ATBannerAd
    {
        public static readonly ATBannerAd Instance = new ATBannerAd();
        ATBannerAdListener listener;

        public void setListener(ATBannerAdListener listener) => this.listener = listener;

        /// <summary>There is no ad network here: the load fails at once with "no fill".</summary>
        public void loadBannerAd(string placementId, Dictionary<string, object> extra)
        {
            Debug.Log("AnyThink loadBannerAd " + placementId + ": no ad");
            listener?.onAdLoadFail(placementId, "4001", "no fill");
        }

        /// <summary>
        /// Only writes a log line in this stub, while the AnyThink SDK shows a loaded banner on
        /// screen at the given position.
        /// </summary>
        public void showBannerAd(string placementId, string position) => Debug.Log("AnyThink showBannerAd " + placementId + " " + position + ": no ad");
    }
}
