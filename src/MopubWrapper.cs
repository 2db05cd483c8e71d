/*
 * Routes the game's ad requests to a platform wrapper chosen in Init (AndroidWrapper on Android,
 * DefaultWrapper elsewhere) and turns the wrapper's JSON callback strings back into calls on
 * listener interfaces. Each ad format (native, rewarded video, interstitial, banner) has methods
 * that forward load, show or is-loaded requests to the wrapper, plus a listener field set by the
 * game. The callback methods read "unitId", and "errorMsg" or "isRewarded" where needed, from the
 * JSON and pass them on only when a listener is set. Init must run before any forwarding method.
 * LogEvent separately forwards a pipe-separated name and value to the analytics SDK.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using ThirdSdk;

public class MopubWrapper : MonoBehaviourSingleton<MopubWrapper>
{
    /// <summary>
    /// Null until Init runs; every load, show, hide and is-loaded method dereferences it, so they
    /// throw NullReferenceException if called before Init.
    /// </summary>
    private IMopubWrapper wrapper;

    public void Init()
    {
        Debug.Log("Mopub Init 1");
        wrapper = Application.platform == RuntimePlatform.Android ? (IMopubWrapper)new AndroidWrapper() : new DefaultWrapper();
        wrapper.Init("YOUR_APP_KEY|YOUR_APP_ID");
        Debug.Log("Mopub Init 2");
    }

    /// <summary>
    /// Receives the init result as a string and only logs it; none of the ad methods here wait for
    /// it.
    /// </summary>
    public void OnInitFinish(string isSuccess)
    {
        Debug.Log("Mopub Init Result:" + isSuccess);
    }

    #region  Native

    /// <summary>
    /// One listener serves every native unit: getNativeListener ignores its key, so native
    /// callbacks for all units reach this same object.
    /// </summary>
    private NativeAdListener _nativeAdListener;

    /// <summary>
    /// Matches the key against the full, banner and card unit ids in turn and asks the wrapper
    /// about that format; any other key returns false without calling the wrapper.
    /// </summary>
    public bool IsNativeLoaded(string key)
    {
        if (ADDefine.AD_UNIT_NATIVE_FULL == key)
        {
            return wrapper.IsNativeFullLoaded(key);
        }
        else if (ADDefine.AD_UNIT_NATIVE_BANNER == key)
        {
            return wrapper.IsNativeBannerLoaded(key);
        }
        else if ("YOUR_NATIVE_CARD_UNIT_ID" == key)
        {
            return wrapper.IsNativeCardLoaded(key);
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Keeps only the first listener ever set; later calls, with any key, leave it unchanged, and
    /// nothing here clears it.
    /// </summary>
    public void SetNativeListener(string key, NativeAdListener nativeAdListener)
    {
        if (this._nativeAdListener == null)
        {
            this._nativeAdListener = nativeAdListener;
        }
    }
    public void LoadNative(string key)
    {
        // The card check is a separate if, not part of the else-if chain below, so a key matching
        // the card id and an ADDefine id would load both formats; unknown keys do nothing.
        if ("YOUR_NATIVE_CARD_UNIT_ID" == key)
        {
            wrapper.LoadNativeCard(key);
        }
        if (ADDefine.AD_UNIT_NATIVE_FULL == key)
        {
            wrapper.LoadNativeFull(key);
        }
        else if (ADDefine.AD_UNIT_NATIVE_BANNER == key)
        {
            wrapper.LoadNativeBanner(key);
        }

    }
    public void ShowNative(string key, Vector2 rootPos = default, Vector2 rootSize = default)
    {
        // With the default arguments the rect is zero-sized at the origin; the native full format
        // ignores the rect entirely.
        Rect rect = new Rect(rootPos, rootSize);
        if ("YOUR_NATIVE_CARD_UNIT_ID" == key)
        {
            wrapper.ShowNativeCard(key, rect);
        }
        if (ADDefine.AD_UNIT_NATIVE_FULL == key)
        {
            wrapper.ShowNativeFull(key);
        }
        else if (ADDefine.AD_UNIT_NATIVE_BANNER == key)
        {
            wrapper.ShowNativeBanner(key, rect);
        }
    }

    public NativeAdListener getNativeListener(string key)
    {
        return this._nativeAdListener;
    }

    public void onNativeLoad(string msg)
    {
        // Every native callback parses msg as JSON and reads unitId; when no listener is set the
        // event is dropped without notice.
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        var nativeListener = getNativeListener(key);
        if (nativeListener != null)
        {
            nativeListener.OnNativeLoad(key);
        }
    }
    public void onNativeFail(string msg)
    {
        JsonData obj = JsonMapper.ToObject(msg);
        string key = (string)obj["unitId"];
        string error = (string)obj["errorMsg"];
        var nativeListener = getNativeListener(key);
        if (nativeListener != null)
        {
            nativeListener.OnNativeFail(key, error);
        }
    }
    public void onNativeImpression(string msg)
    {
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        var nativeListener = getNativeListener(key);
        if (nativeListener != null)
        {
            nativeListener.OnNativeImpression(key);
        }
    }
    public void onNativeClick(string msg)
    {
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        var nativeListener = getNativeListener(key);
        if (nativeListener != null)
        {
            nativeListener.OnNativeClick(key);
        }
    }
    public void onNativeClose(string msg)
    {
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        var nativeListener = getNativeListener(key);
        if (nativeListener != null)
        {
            nativeListener.OnNativeClose(key);
        }
    }

    public void HideNative(string key)
    {
        // Three independent checks, so a key equal to more than one unit id hides each of those
        // formats.
        if (ADDefine.AD_UNIT_NATIVE_FULL == key)
        {
            wrapper.HideNativeFull(key);
        }
        if (ADDefine.AD_UNIT_NATIVE_BANNER == key)
        {
            wrapper.HideNativeBanner(key);
        }
        if ("YOUR_NATIVE_CARD_UNIT_ID" == key)
        {
            wrapper.HideNativeCard(key);
        }
    }

    internal void SetMaxNativeFullClick(int value)
    {
        // Forwarded without checks; DefaultWrapper ignores the value.
        wrapper.SetMaxNativeFullClick(value);
    }

    #region native callback

    public interface NativeAdListener
    {
        void OnNativeLoad(string unitId);
        void OnNativeFail(string unitId, string errorMsg);
        void OnNativeImpression(string unitId);
        void OnNativeClick(string unitId);
        void OnNativeClose(string unitId);
    }

    #endregion
    #endregion

    #region reward

    /// <summary>
    /// Unlike the native listener, each call to SetRewardAdListener replaces the previous one, and
    /// passing null stops reward callbacks.
    /// </summary>
    private RewardAdListener _rewardAdListener;

    public void SetRewardAdListener(RewardAdListener listener)
    {
        this._rewardAdListener = listener;
    }

    public void OnRewardAdLoad(string msg)
    {
        // Logs the raw message before parsing; with DefaultWrapper this runs synchronously inside
        // LoadReward.
        Debug.Log("OnRewardAdLoad key=" + msg + ", _rewardAdListener = " + _rewardAdListener);
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        if (this._rewardAdListener != null)
        {
            this._rewardAdListener.OnRewardAdLoad(key);
        }
    }
    public void OnRewardAdFail(string msg)
    {
        JsonData obj = JsonMapper.ToObject(msg);
        string key = (string)obj["unitId"];
        string error = (string)obj["errorMsg"];
        if (this._rewardAdListener != null)
        {
            this._rewardAdListener.OnRewardAdFail(key, error);
        }
    }
    public void OnRewardAdImpression(string msg)
    {
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        if (this._rewardAdListener != null)
        {
            this._rewardAdListener.OnRewardAdImpression(key);
        }
    }
    public void OnRewardAdClick(string msg)
    {
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        if (this._rewardAdListener != null)
        {
            this._rewardAdListener.OnRewardAdClick(key);
        }
    }
    public void OnRewardAdClose(string msg)
    {
        JsonData obj = JsonMapper.ToObject(msg);
        string key = (string)obj["unitId"];
        // isRewarded arrives as a string; Convert.ToBoolean accepts "true" or "false" in any case
        // and throws FormatException for anything else, such as "1", before the listener is
        // reached.
        bool isRewarded = Convert.ToBoolean((string)obj["isRewarded"]);
        if (this._rewardAdListener != null)
        {
            this._rewardAdListener.OnRewardAdClose(key, isRewarded);
        }
    }

    /// <summary>
    /// Load, show and is-loaded requests go straight to the wrapper; results arrive later, or at
    /// once with DefaultWrapper, through the OnRewardAd callbacks above.
    /// </summary>
    internal void LoadReward(string key)
    {
        wrapper.LoadRewardVideo(key);
    }

    internal void ShowReward(string key)
    {
        wrapper.ShowRewardVideo(key);
    }

    internal bool IsRewardLoaded(string key)
    {
        return wrapper.IsRewardVideoLoaded(key);
    }

    public interface RewardAdListener
    {
        void OnRewardAdLoad(string unitId);
        void OnRewardAdFail(string unitId, string errorMsg);
        void OnRewardAdImpression(string unitId);
        void OnRewardAdClick(string unitId);
        void OnRewardAdClose(string unitId, Boolean isRewarded);
    }
    #endregion

    #region interstitial

    /// <summary>
    /// Replaced on each SetInterstitialListener call, like the reward listener.
    /// </summary>
    private InterstitialListener _interstitialListener;

    public void SetInterstitialListener(InterstitialListener listener)
    {
        this._interstitialListener = listener;
    }

    /// <summary>
    /// The interstitial and banner callbacks are private but follow the reward pattern: parse
    /// unitId, plus errorMsg on failure, then forward only if a listener is set.
    /// </summary>
    private void OnInterstitialLoad(string msg)
    {
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        if (this._interstitialListener != null)
        {
            this._interstitialListener.OnInterstitialLoad(key);
        }
    }
    private void OnInterstitialFail(string msg)
    {
        JsonData obj = JsonMapper.ToObject(msg);
        string key = (string)obj["unitId"];
        string error = (string)obj["errorMsg"];
        if (this._interstitialListener != null)
        {
            this._interstitialListener.OnInterstitialFail(key, error);
        }
    }
    private void OnInterstitialImpression(string msg)
    {
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        if (this._interstitialListener != null)
        {
            this._interstitialListener.OnInterstitialImpression(key);
        }
    }
    private void OnInterstitialClick(string msg)
    {
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        if (this._interstitialListener != null)
        {
            this._interstitialListener.OnInterstitialClick(key);
        }
    }
    private void OnInterstitialClose(string msg)
    {
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        if (this._interstitialListener != null)
        {
            this._interstitialListener.OnInterstitialClose(key);
        }
    }

    internal void LoadInterstitial(string key)
    {
        wrapper.LoadInterstitial(key);
    }

    internal void ShowInterstitial(string key)
    {
        wrapper.ShowInterstitial(key);
    }

    internal bool IsInterstitialLoaded(string key)
    {
        return wrapper.IsInterstitialLoaded(key);
    }

    public interface InterstitialListener
    {
        void OnInterstitialLoad(string unitId);
        void OnInterstitialFail(string unitId, string errorMsg);
        void OnInterstitialImpression(string unitId);
        void OnInterstitialClick(string unitId);
        void OnInterstitialClose(string unitId);
    }
    #endregion


    #region banner

    private BannerListener _BannerListener;

    public void SetBannerListener(BannerListener listener)
    {
        this._BannerListener = listener;
    }

    private void OnBannerLoad(string msg)
    {
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        if (this._BannerListener != null)
        {
            this._BannerListener.OnBannerLoad(key);
        }
    }
    private void OnBannerFail(string msg)
    {
        JsonData obj = JsonMapper.ToObject(msg);
        string key = (string)obj["unitId"];
        string error = (string)obj["errorMsg"];
        if (this._BannerListener != null)
        {
            this._BannerListener.OnBannerFail(key, error);
        }
    }
    private void OnBannerImpression(string msg)
    {
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        if (this._BannerListener != null)
        {
            this._BannerListener.OnBannerImpression(key);
        }
    }
    private void OnBannerClick(string msg)
    {
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        if (this._BannerListener != null)
        {
            this._BannerListener.OnBannerClick(key);
        }
    }
    private void OnBannerClose(string msg)
    {
        string key = (string)JsonMapper.ToObject(msg)["unitId"];
        if (this._BannerListener != null)
        {
            this._BannerListener.OnBannerClose(key);
        }
    }
    public void LoadBanner(string key)
    {
        wrapper.LoadBanner(key);
    }

    public void ShowBanner(string key, UnityEngine.Rect rect)
    {
        // The rect is passed to the wrapper unchanged; DefaultWrapper ignores it.
        wrapper.ShowBanner(key, rect);
    }

    public void HideBanner(string key)
    {
        wrapper.HideBanner(key);
    }

    public bool IsBannerLoaded(string key)
    {
        return wrapper.IsBannerLoaded(key);
    }

    public interface BannerListener
    {
        void OnBannerLoad(string unitId);
        void OnBannerFail(string unitId, string errorMsg);
        void OnBannerImpression(string unitId);
        void OnBannerClick(string unitId);
        void OnBannerClose(string unitId);
    }
    #endregion

    /// <summary>
    /// Expects "name|value": the part before the first pipe becomes the event name and the second
    /// part is sent under the key "retValue", so "rv_error|3" sends rv_error with retValue "3".
    /// Parts after the second are ignored; with no pipe, arr[1] throws IndexOutOfRangeException and
    /// a null param throws NullReferenceException, and the catch writes either to the console
    /// without sending anything.
    /// </summary>
    public void LogEvent(string param)
    {
        try
        {
            string[] arr = param.Split('|');
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("retValue", arr[1]);
            ThirdSDK.inst.SendAnalyticsEvent(arr[0], dictionary);
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }
}
