// Facade the game calls for its third-party SDKs: hands on to the ThirdInnerSdk classes and AdTool.
using System;
using System.Collections.Generic;
using ThirdInnerSdk;
using UnityEngine;

namespace ThirdSdk {
    public class ThirdSDK {
        private static readonly ThirdSDK _inst = new ThirdSDK();
        private ThirdSDK() { }
        public static ThirdSDK inst => _inst;

        /// <summary>
        /// Starts the TalkingData session, then the messaging and purchase stand-ins, which do nothing
        /// (no purchase is ever granted).
        /// </summary>
        public void Init() {
            TKDataSDK.inst.Init();
            FirebaseMessage.inst.Init();
            PurchaseManager.inst.Init();
        }

        public void OnPause() {
            TKDataSDK.inst.OnPause();
        }

        public void OnResume() {
            TKDataSDK.inst.OnResume();
        }

        /// <summary>
        /// A null parameters map sends the event with no parameters.
        /// </summary>
        public void SendAnalyticsEvent(string eventName, IDictionary<string, object> parameters) {
            TKDataSDK.inst.SendAnalyticsEvent(eventName, parameters);
        }

        public void RecordException(Exception e) {
            Debug.LogException(e);
        }

        /// <summary>
        /// Shows the interstitial at the given placement when isShowAd is set; onDone runs once it
        /// closes, or at once when no ad is shown (AdTool.ShowIntAd calls its onClose on every path).
        /// </summary>
        public void TipLevelCompleteShowAd(int levelUid, bool isShowAd, string placement, Action onDone, Action onShow) {
            Debug.Log("TipLevelCompleteShowAd level = " + levelUid + ", placement = " + placement);
            if (!isShowAd) {
                if (onDone != null) {
                    onDone();
                }
                return;
            }
            AdTool.inst.ShowIntAd(placement, onDone, onShow);
        }
    }
}
