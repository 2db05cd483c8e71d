/*
 * Implements IMopubWrapper with no ad network behind it; MopubWrapper.Init picks it on every
 * platform except Android. Most methods do nothing or report not loaded, while rewarded video is
 * simulated by calling straight back into the MopubWrapper singleton on load and on show.
 */
using LitJson;
using UnityEngine;

public class DefaultWrapper : IMopubWrapper
{
    /// <summary>
    /// Set by LoadRewardVideo and cleared by ShowRewardVideo, so IsRewardVideoLoaded is true only
    /// between a load and the next show.
    /// </summary>
    private bool isRewardLoaded = false;
    public void HideBanner(string key)
    {
    }
    public void HideNativeBanner(string key)
    {
    }
    public void HideNativeCard(string key)
    {
    }

    public void HideNativeFull(string key)
    {
    }

    public void Init(string key)
    {
    }

    public bool IsBannerLoaded(string key)
    {
        return false;
    }

    public bool IsInterstitialLoaded(string key)
    {
        return false;
    }

    public bool IsNativeBannerLoaded(string key)
    {
        return false;
    }

    public bool IsNativeCardLoaded(string key)
    {
        return true;
    }

    public bool IsNativeFullLoaded(string key)
    {
        return false;
    }

    public bool IsRewardVideoLoaded(string key)
    {
        return this.isRewardLoaded;
    }

    public void LoadBanner(string key)
    {
    }

    public void LoadInterstitial(string key)
    {
    }

    public void LoadNativeBanner(string key)
    {
    }

    public void LoadNativeCard(string key)
    {
    }

    public void LoadNativeFull(string key)
    {
    }

    public void LoadRewardVideo(string key)
    {
        this.isRewardLoaded = true;
        // The load callback runs synchronously, before this method returns, with unitId as the
        // only key-value pair.
        string callBackParam = GameUtil.ConvertKeyValue2Json("unitId", key);
        MopubWrapper.GetSingleton().OnRewardAdLoad(callBackParam);
    }

    public void SetMaxNativeFullClick(int value)
    {
    }

    public void ShowBanner(string key, Rect rect)
    {
    }

    public void ShowInterstitial(string key)
    {
    }

    public void ShowNativeBanner(string key, Rect rect)
    {
    }

    public void ShowNativeCard(string key, Rect rect)
    {
    }

    public void ShowNativeFull(string key)
    {
    }

    public void ShowRewardVideo(string key)
    {
        // Reports a finished, rewarded view at once; the flag is cleared after the callback, so a
        // listener checking IsRewardVideoLoaded inside OnRewardAdClose still sees true.
        string callBackParam = GameUtil.ConvertKeyValue2Json("unitId", key, "isRewarded", "true");
        MopubWrapper.GetSingleton().OnRewardAdClose(callBackParam);
        this.isRewardLoaded = false;
    }
}
