/*
 * Starts a TalkingData session tagged with a channel id and forwards analytics events to it. Event
 * values are converted to strings, and ad events get a suffix naming the ad type. OnPause stops
 * the session, and OnResume starts a new one by running Init again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ThirdInnerSdk {
    public class TKDataSDK {
        private static readonly TKDataSDK _inst = new TKDataSDK();
        public static TKDataSDK inst => _inst;

        public void Init() {
            Debug.Log("TKData Inited");
            string channelId = CHANNEL.P.ToString();
            // The enum name is passed through GetMainChannel before it is used as the session's
            // channel.
            channelId = GameUtil.GetMainChannel(channelId);
            Debug.Log("TKData Inited channel Id = " + channelId);
            TalkingDataPlugin.SessionStarted("YOUR_TALKINGDATA_APP_ID", channelId);
        }

        public void SendAnalyticsEvent(string eventName, IDictionary<string, object> dicParam) {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            if(dicParam != null) {
                foreach(var item in dicParam) {
                    // Every value is sent as a string, and a null value becomes an empty string.
                    dic.Add(item.Key, Convert.ToString(item.Value));
                }
            }

            // The match is case-sensitive and can fall anywhere in the name; for example,
            // "AD_SHOW" with the rewarded unit id becomes "AD_SHOWREWARD", with no separator.
            if(eventName.Contains("AD_") && dic.ContainsKey(AnalyticsDefine.AD_UNIT)) {
                eventName += GetAdType(Convert.ToString(dic[AnalyticsDefine.AD_UNIT]));
            }

            // The event name is passed as both the event id and its label.
            TalkingDataPlugin.TrackEventWithParameters(eventName, eventName, dic);
        }

        public string GetAdType(string unitId) {
            switch(unitId) {
                case "YOUR_INTERSTITIAL_AD_UNIT_ID": return "INT_NORMAL";
                case "YOUR_REWARDED_AD_UNIT_ID": return "REWARD";
                case ADDefine.AD_UNIT_NATIVE_BANNER: return "NATIVE_BANNER";
                case "YOUR_NATIVE_BIGCARD_AD_UNIT_ID": return "NATIVE_BIGCARD";
                case "YOUR_BANNER_AD_UNIT_ID": return "BANNER";
            }
            // Unknown unit ids, including null, fall through to "NONE".
            return "NONE";
        }

        public void OnPause() {
            TalkingDataPlugin.SessionStoped();
        }

        public void OnResume() {
            Init();
        }
    }
}
