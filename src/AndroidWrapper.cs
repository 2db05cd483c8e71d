/*
 * Android implementation of IMopubWrapper that forwards each ad call to Java classes through
 * AndroidJavaObject. Init creates one Java object per ad format plus a manager object, and every
 * later method uses those fields, so Init must run first. Availability checks call Java
 * synchronously because they return a value, while load, show and hide calls go to
 * Loom.QueueOnMainThread and return at once.
 */
using UnityEngine;
using System;

public class AndroidWrapper : IMopubWrapper
{
  /// <summary>
  /// Receives Init and the hide calls for the native banner, native full and native card formats.
  /// </summary>
  private AndroidJavaObject m_javaAdManagerObj;
  private AndroidJavaObject m_javaNativeVideoAdObj;
  private AndroidJavaObject m_javaNativeBannerAdObj;
  private AndroidJavaObject m_javaBannerAdObj;

  private AndroidJavaObject m_javaNativeCardAdObj;
  private AndroidJavaObject m_javaRewardVideoAdObj;
  private AndroidJavaObject m_javaInterstitialAdObj;

  public void Init(string key)
  {
    try
    {
      // If a constructor throws, the error is logged and the remaining objects in this block are
      // not created, so their fields stay null.
      m_javaAdManagerObj = new AndroidJavaObject("com.cytarex.utils.mopub.AdManager");
      m_javaNativeVideoAdObj = new AndroidJavaObject("com.cytarex.utils.mopub.NativeVideoAd");
      m_javaNativeBannerAdObj = new AndroidJavaObject("com.cytarex.utils.mopub.NativeBannerAd");
      m_javaBannerAdObj = new AndroidJavaObject("com.cytarex.utils.mopub.BannerAD");
      m_javaNativeCardAdObj = new AndroidJavaObject("com.cytarex.utils.mopub.NativeExpressAd");
      m_javaRewardVideoAdObj = new AndroidJavaObject("com.cytarex.utils.mopub.RewardVideoAD");
      m_javaInterstitialAdObj = new AndroidJavaObject("com.cytarex.utils.mopub.InterstitialAD");
    }
    catch (Exception ex)
    {
      Debug.LogException(ex);
    }

    // IMPORTANTE: MoPub functions are async and you want to be on the UI thread.
    Debug.Log("Init key=" + key);
    Loom.QueueOnMainThread(() =>
    {
      // Queued after construction, so it runs on the manager object created above.
      m_javaAdManagerObj.CallStatic("Init", key);
    });
  }

  public bool IsInterstitialLoaded(string key)
  {
    Debug.Log("IsInterstitialLoaded key=" + key);
    // Called directly because the caller needs the result at once.
    return m_javaInterstitialAdObj.CallStatic<bool>("IsLoaded", key);
  }

  public void LoadInterstitial(string key)
  {
    // IMPORTANTE: MoPub functions are async and you want to be on the UI thread.
    Debug.Log("LoadInterstitial key=" + key);
    Loom.QueueOnMainThread(() =>
    {
      m_javaInterstitialAdObj.CallStatic("Load", key);
    });
  }

  public void ShowInterstitial(string key)
  {
    // IMPORTANTE: MoPub functions are async and you want to be on the UI thread.
    Debug.Log("ShowInterstitial key=" + key);
    Loom.QueueOnMainThread(() =>
    {
      m_javaInterstitialAdObj.CallStatic("Show", key);
    });
  }

  public bool IsRewardVideoLoaded(string key)
  {
    Debug.Log("IsRewardVideoLoaded key=" + key);
    bool result = m_javaRewardVideoAdObj.CallStatic<bool>("IsLoaded", key);
    Debug.Log("IsRewardVideoLoaded RESULT = " + result + ", key=" + key);
    return result;
  }

  public void LoadRewardVideo(string key)
  {
    // IMPORTANTE: MoPub functions are async and you want to be on the UI thread.
    Debug.Log("LoadRewardVideo key=" + key);
    Loom.QueueOnMainThread(() =>
    {
      m_javaRewardVideoAdObj.CallStatic("Load", key);
    });
  }

  public void ShowRewardVideo(string key)
  {
    // IMPORTANTE: MoPub functions are async and you want to be on the UI thread.
    Debug.Log("ShowRewardVideo key=" + key);
    Loom.QueueOnMainThread(() =>
    {
      m_javaRewardVideoAdObj.CallStatic("Show", key);
    });
  }

  public bool IsNativeBannerLoaded(string key)
  {
    return m_javaNativeBannerAdObj.CallStatic<bool>("IsLoaded", key);
  }

  public void HideNativeBanner(string key)
  {
    Loom.QueueOnMainThread(() =>
    {
      m_javaAdManagerObj.CallStatic("HideNativeBanner", key);
    });
  }
  public void LoadNativeBanner(string key)
  {
    Loom.QueueOnMainThread(() =>
      {
        m_javaNativeBannerAdObj.CallStatic("Load", key);
      });
  }
  public void ShowNativeBanner(string key, Rect rect)
  {
    Loom.QueueOnMainThread(() =>
    {
      // The rectangle is converted inside the queued action, from the value captured when the
      // method was called.
      var info = ToJson(rect);
      m_javaNativeBannerAdObj.CallStatic("Show", key, info);
    });
  }

  public bool IsBannerLoaded(string key)
  {
    Debug.Log("IsBannerLoaded key=" + key);
    return m_javaBannerAdObj.CallStatic<bool>("IsLoaded", key);
  }

  public void LoadBanner(string key)
  {
    Debug.Log("LoadBanner key=" + key);
    Loom.QueueOnMainThread(() =>
    {
      m_javaBannerAdObj.CallStatic("Load", key);
    });
  }

  public void ShowBanner(string key, Rect rect)
  {
    Loom.QueueOnMainThread(() =>
    {
      var info = ToJson(rect);
      m_javaBannerAdObj.CallStatic("Show", key, info);
    });
  }

  public void HideBanner(string key)
  {
    Loom.QueueOnMainThread(() =>
    {
      // Banners are hidden through the banner object, while the native formats are hidden through
      // the manager object.
      m_javaBannerAdObj.CallStatic("Hide", key);
    });
  }

  public bool IsNativeFullLoaded(string key)
  {
    return m_javaNativeVideoAdObj.CallStatic<bool>("IsLoaded", key);
  }

  public void LoadNativeFull(string key)
  {
    Loom.QueueOnMainThread(() =>
      {
        m_javaNativeVideoAdObj.CallStatic("Load", key);
      });
  }

  public void HideNativeFull(string key)
  {
    Loom.QueueOnMainThread(() =>
      {
        m_javaAdManagerObj.CallStatic("HideNativeFull", key);
      });
  }

  public void ShowNativeFull(string key)
  {
    Loom.QueueOnMainThread(() =>
      {
        // Key and layout type travel as one string joined by |.
        m_javaNativeVideoAdObj.CallStatic("Show", key + "|" + ADDefine.FULL_LAYOUT_TYPE);
      });
  }

  public void SetMaxNativeFullClick(int value)
  {
    Loom.QueueOnMainThread(() =>
    {
      m_javaNativeVideoAdObj.CallStatic("SetMaxClickCnt", value);
    });
  }

  #region Native Ad Card

  public bool IsNativeCardLoaded(string key)
  {
    return m_javaNativeCardAdObj.CallStatic<bool>("IsLoaded", key);
  }

  public void HideNativeCard(string key)
  {
    Loom.QueueOnMainThread(() =>
    {
      m_javaAdManagerObj.CallStatic("HideNativeCard", key);
    });
  }

  public void ShowNativeCard(string key, Rect rect)
  {
    Loom.QueueOnMainThread(() =>
    {
      var info = ToJson(rect);
      m_javaNativeCardAdObj.CallStatic("Show", key, info);
    });
  }

  public void LoadNativeCard(string key)
  {
    Loom.QueueOnMainThread(() =>
    {
      m_javaNativeCardAdObj.CallStatic("Load", key);
    });
  }
  #endregion Native Ad Card

  /// <summary>
  /// Builds the placement string for Show calls from the rectangle's left edge, top edge and size,
  /// rounded to whole pixels by Convert.ToInt32, which rounds halves to even. Example: xMin 440.5
  /// becomes 440 and width 200.6 becomes 201.
  /// </summary>
  string ToJson(Rect rect)
  {
    return GameUtil.ConvertKeyValue2Json("posX", Convert.ToInt32(rect.xMin).ToString(), "posY", Convert.ToInt32(rect.yMin).ToString(), "sizeX"
    , Convert.ToInt32(rect.width).ToString(), "sizeY", Convert.ToInt32(rect.height).ToString());
  }
}
