/*
 * Wraps an ad SDK behind one set of methods per ad format: interstitial, rewarded video, native
 * banner, banner, native full and native card. Each format has a Load call, an Is...Loaded check
 * and a Show call, all keyed by an ad unit string. The formats that stay on screen also have a
 * Hide call. Banner, native banner and native card take a Rect that gives their on-screen
 * placement. Interstitial, rewarded and native full take only the key.
 */
using UnityEngine;

public interface IMopubWrapper
{

    #region 通用接口

    /// <summary>
    /// 初始化 SDK 数据
    /// </summary>
    void Init(string key);

    #endregion

    #region 插页广告

    /// <summary>
    /// 加载插页广告
    /// </summary>
    void LoadInterstitial(string key);

    /// <summary>
    /// 展示插页广告
    /// </summary>
    void ShowInterstitial(string key);

    /// <summary>
    /// 插页广告是否已经加载完成
    /// </summary>
    bool IsInterstitialLoaded(string key);

    #endregion

    #region 激励广告
    /// <summary>
    /// 加载激励广告
    /// </summary>
    void LoadRewardVideo(string key);

    /// <summary>
    /// 展示激励广告
    /// </summary>
    void ShowRewardVideo(string key);

    /// <summary>
    /// 激励广告是否已经加载完成
    /// </summary>
    bool IsRewardVideoLoaded(string key);

    #endregion

    #region 自定义横幅-原生广告

    /// <summary>
    /// 加载原生横幅广告
    /// </summary>
    void LoadNativeBanner(string key);

    /// <summary>
    /// 展示原生横幅广告
    /// </summary>
    void ShowNativeBanner(string key,Rect rect);

    /// <summary>
    /// 原生横幅是否已经加载完成
    /// </summary>
    bool IsNativeBannerLoaded(string key);

    /// <summary>
    /// 隐藏原生横幅广告
    /// </summary>
    void HideNativeBanner(string key);
    #endregion

    #region 横幅广告

    /// <summary>
    /// 加载横幅广告
    /// </summary>
    void LoadBanner(string key);

    /// <summary>
    /// 展示横幅广告
    /// </summary>
    void ShowBanner(string key, Rect rect);

    /// <summary>
    /// 横幅是否已经加载完成
    /// </summary>
    bool IsBannerLoaded(string key);

    /// <summary>
    /// 隐藏横幅广告
    /// </summary>
    void HideBanner(string key);
    #endregion

    #region 原生全展示
    void LoadNativeFull(string key);

    void ShowNativeFull(string key);

    bool IsNativeFullLoaded(string key);

    void HideNativeFull(string key);

    /// <summary>
    /// Takes an int limit on native full clicks. It is the only ad call here that has no ad unit
    /// key.
    /// </summary>
    void SetMaxNativeFullClick(int value);
    #endregion

    #region 原生广告-展示型
    void LoadNativeCard(string key);

    void ShowNativeCard(string key, Rect rect);

    bool IsNativeCardLoaded(string key);

    void HideNativeCard(string key);
    #endregion
}
