/*
 * Loads a banner ad through the AnyThink SDK when the object wakes and shows it at the bottom of
 * the screen once loading succeeds. The banner height is the view's rect scaled from a 1080x1920
 * design to the real screen; the width is the full screen width. The static isShow flag is shared
 * by all instances and is set only in the load callback. Later instances skip loading after a
 * banner has been shown, while one that wakes before the callback arrives loads again. The other
 * lifecycle methods only log.
 */
using System.Collections.Generic;
using UnityEngine;
using AnyThinkAds.Api;
/**
 * 所有Banner广告相关回调都在ATBannerAdListener中
 */
namespace Games.Quickspot.Script
{
    public class AdBannerView : MonoBehaviour
    {
        /// <summary>
        /// Static, so it stays set for the rest of the app run, across instances and scene changes.
        /// </summary>
        private static bool isShow;
        void Awake()
        {
            Debug.Log("Awake");
            LoadBannerAd();
        }

        void OnEnable()
        {
            Debug.Log("OnEnable");
        }

        /**
         * 加载Banner广告
         */
        void LoadBannerAd()
        {
            if(isShow){
                return;
            }
            Debug.Log("loadBannerAd");
            // The listener is set before loading so that onAdLoad is there to show the banner when
            // the load completes.
            ATBannerAd.Instance.setListener(new BannerCallback());

            // 设置banner广告的宽高
            var design = new Vector2(LocalGlobalSetting.SCENE_WIDTH, LocalGlobalSetting.SCENE_HEIGHT);
            // Example: on a 720x1280 screen the ratio is (0.667, 0.667), so a rect 150 units tall
            // gives an ad 100 pixels high.
            var ratio = new Vector2(Screen.width/design.x, Screen.height/design.y);
			var banner_size = this.transform.rectTransform().rect.size;
			banner_size.Scale(ratio);
            // Only the height comes from the scaled rect; the width always spans the screen.
            int adWidth = Screen.width ; 
            int adHeight = (int)banner_size.y;
            Dictionary<string, object> statusDict = new Dictionary<string, object>();
            statusDict.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraBannerAdSizeStruct, new ATSize(adWidth, adHeight, true));
            // The same placement id is passed to showBannerAd in onAdLoad; the two strings must
            // match.
            ATBannerAd.Instance.loadBannerAd("YOUR_BANNER_PLACEMENT_ID", statusDict);
        }
        private void OnBecameVisible()
        {
            Debug.Log("OnBecameVisible");
        }

        private void OnBecameInvisible()
        {
            Debug.Log("OnBecameInvisible");
        }

        void Start()
        {
            Debug.Log("Start");
        }

        void OnDestroy()
        {
            Debug.Log("OnDestroy");
        }
        
        /// <summary>
        /// Every callback only logs, except onAdLoad, which also sets isShow and shows the banner.
        /// </summary>
        private class BannerCallback : ATBannerAdListener
        {
            /**
             * 广告自动刷新
             */
            public void onAdAutoRefresh(string unitId, ATCallbackInfo info)
            {
                Debug.Log("Developer callback onAdAutoRefresh :" + unitId);
            }

            /**
             * 广告自动刷新失败
             */
            public void onAdAutoRefreshFail(string unitId, string code, string message)
            {
                Debug.Log("Developer callback onAdAutoRefreshFail : " + unitId + "--code:" + code + "--msg:" + message);
            }

            /**
             * 广告点击回调
             */
            public void onAdClick(string unitId, ATCallbackInfo info)
            {
                Debug.Log("Developer callback onAdClick :" + unitId);
            }

            /**
             * 广告被关闭
             */
            public void onAdClose(string unitId)
            {
                Debug.Log("Developer callback onAdClose :" + unitId);
            }

            /**
             * 用户点击X按钮
             */
            public void onAdCloseButtonTapped(string unitId, ATCallbackInfo info)
            {
                Debug.Log("Developer callback onAdCloseButtonTapped :" + unitId);
            }

            /**
             * 广告展示回调
             */
            public void onAdImpress(string unitId, ATCallbackInfo info)
            {
                Debug.Log("Developer callback onAdImpress :" + unitId);
            }

            /**
             * 广告加载成功
             */
            public void onAdLoad(string unitId)
            {
                Debug.Log("Developer callback onAdLoad :" + unitId);

                var banner_pos = ATBannerAdLoadingExtra.kATBannerAdShowingPisitionBottom;//展示在页面底部
                // The flag is set only on a successful load, so after a failure the next instance
                // that wakes tries loading again.
                isShow = true;
                ATBannerAd.Instance.showBannerAd("YOUR_BANNER_PLACEMENT_ID", banner_pos);
            }

            /**
             * 广告加载失败
             */
            public void onAdLoadFail(string unitId, string code, string message)
            {
                // A failure is only logged; this class makes no retry on its own.
                Debug.Log("Developer callback onAdLoadFail : : " + unitId + "--code:" + code + "--msg:" + message);
            }
        }
    }
}
