/*
 * Loads and shows interstitial, rewarded, banner and native ads through the MopubWrapper
 * singleton, and turns each SDK callback into analytics events and game messages. Each nested ad
 * class starts a request through MopubWrapper, registers itself as that format's listener, and
 * forwards the SDK callbacks to the Common singleton. Common keeps per-unit dictionaries of
 * request start time and load or show source, so Load or Show must run before the matching
 * callback for timing and source to be filled in. Caller callbacks are stored in fields by Show or
 * Load and handed to Loom.QueueOnMainThread when the SDK reports impression, close or failure.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

public class AdManager : SimpleSingleton<AdManager>
{
  /// <summary>
  /// Set to true only by initSuccess.
  /// </summary>
  public bool isInited = false;

  public void Init()
  {
    Debug.LogFormat("Mopub init: Start");
    GameUtil.TryCatchAction(() =>
    {
      MopubWrapper.GetSingleton().Init();
      // initSuccess sits in the same delegate as the SDK Init call, so an exception from that call
      // skips it and isInited stays false.
      initSuccess();
    });
  }

  public void initFail(string message)
  {
    Debug.LogWarning("Mopub sdk init failed : " + message);
  }

  public void initSuccess()
  {
    isInited = true;
    Debug.Log("Mopub sdk init success ! ");
  }

  /// <summary>
  /// Camera used to project UI elements to screen space; filled and cached by Banner.Show.
  /// </summary>
  private Camera uiCamera;

  /// <summary>
  /// Returns the top-left corner of item in screen pixels, with y counted down from the top of the
  /// screen. Example: pivot (0.5, 0.5), rect 200 by 100, scale (1, 1), screen point (540, 300),
  /// Screen.height 1920: x = 540 - 100 = 440, y = 300 + 50 = 350, flipped to 1920 - 350 = 1570.
  /// </summary>
  private Vector2 GetLeftTopPos(Camera cam, RectTransform item, Vector2 scale)
  {
    Vector3 point = item.position;
    Vector2 pos = RectTransformUtility.WorldToScreenPoint(cam, point);
    pos = GetLeftTopPos(pos, item.rect, item.pivot, scale);
    // Flips from Unity's bottom-up screen space to top-down.
    pos.y = Screen.height - pos.y;
    return pos;
  }
  /// <summary>
  /// Moves the pivot's screen point to the left and top edges. In a RectTransform's local rect,
  /// xMin is -width*pivot.x and yMax is height*(1-pivot.y), so both offsets are multiplied by the
  /// UI scale before they are applied.
  /// </summary>
  private Vector2 GetLeftTopPos(Vector2 pos, Rect rect, Vector2 pivot, Vector2 scale)
  {
    // A pivot x of 0 already lies on the left edge, so no shift is needed.
    if (pivot.x != 0)
      pos.x -= rect.width * scale.x * pivot.x;
    pos.y += rect.yMax * scale.y;

    return pos;
  }
  public static void Log(string tag, string message)
  {
    Debug.LogFormat("AD_LAB_MOPUB MopubAdManager {0} ,{1}", tag, message);
  }

  #region Common
  /// <summary>
  /// Shared by every ad format: records analytics for request, show, click, load result and show
  /// failure, and tracks per-unit timing and source so a later callback can report them.
  /// </summary>
  public class Common : SimpleSingleton<Common>
  {
    // 视频状态变化
    public void OnVideoStateChange(bool avaiable)
    {
      // The availability flag is not forwarded; receivers of ADS_STATE_CHANGE get only the message
      // type.
      Loom.QueueOnMainThread(() =>
      {
        Message.Send(MsgType.ADS_STATE_CHANGE);
      });

    }
    // 视频播放状态变化
    public void OnVideoWatch(bool isPlaying)
    {
      Loom.QueueOnMainThread(() =>
      {
        Message.Send(MsgType.ADS_WATCH_CHANGE, isPlaying);
      });
    }
    // 用于在信息日志里输出广告信息 数据收集需求
    public void CollectAdData(string strEvent, string unit, string reason = "", long loadSec = -1, string source = "")
    {
      Debug.LogFormat("Ixlenia AD {0} unit:{1} reason:{2} loadTime:{3} source:{4}", strEvent, unit, reason, loadSec, source);
      Dictionary<string, object> param = AnalyticsTool.inst.GetTempDic();
      param.Add(AnalyticsDefine.AD_UNIT, unit);
      // An empty or null source is sent as the text null rather than left blank.
      param.Add(AnalyticsDefine.SOURCE, string.IsNullOrEmpty(source) ? "null" : source);

      // Only request and response events get load time and message; other events drop both even
      // when they are passed. The request event is sent with loadSec -1, which becomes -0.001
      // seconds here.
      if (AnalyticsDefine.AD_REQUEST.Equals(strEvent) || AnalyticsDefine.AD_RESPONSE.Equals(strEvent))
      {
        // Milliseconds to seconds: a 2500 ms load is reported as 2.5.
        param.Add(AnalyticsDefine.AD_LOAD_TIME, loadSec / 1000.0f);
        param.Add(AnalyticsDefine.AD_MSG, reason);
      }


      AnalyticsTool.inst.EventBuild(strEvent, param);
    }

    // 广告加载耗时统计
    private Dictionary<string, long> _loadTimeDic = new Dictionary<string, long>();

    /// <summary>
    /// Restarts the timer for a unit. Load and Show both call it, so a load result counts from the
    /// Load request unless a Show came in between, and impression or show failure counts from the
    /// Show request.
    /// </summary>
    public void SetStartTime(string key)
    {
      if (_loadTimeDic.ContainsKey(key))
      {
        _loadTimeDic[key] = GameUtil.Time.GetMillisecondsByUtcNow();
      }
      else
      {
        _loadTimeDic.Add(key, GameUtil.Time.GetMillisecondsByUtcNow());
      }
    }

    /// <summary>
    /// Milliseconds since the last SetStartTime for the unit. A unit that was never started reports
    /// 0. Example: started at 1000 ms, read at 3500 ms, gives 2500. Entries are never removed, so
    /// later reads keep growing.
    /// </summary>
    public long GetLoadTime(string key)
    {
      if (_loadTimeDic.ContainsKey(key))
      {
        return GameUtil.Time.GetMillisecondsByUtcNow() - _loadTimeDic[key];
      }
      return 0;
    }


    private Dictionary<string, string> _loadSource = new Dictionary<string, string>();

    /// <summary>
    /// Each Load replaces the source recorded for that unit; OnLoaded and OnLoadError read it back.
    /// </summary>
    public void SetLoadSource(string key, string source)
    {
      if (_loadSource.ContainsKey(key))
      {
        _loadSource[key] = source;
      }
      else
      {
        _loadSource.Add(key, source);
      }
    }

    /// <summary>
    /// Empty when no Load was recorded for the unit, and CollectAdData then reports the source as
    /// null.
    /// </summary>
    public string GetLoadSource(string key)
    {
      if (_loadSource.ContainsKey(key))
      {
        return _loadSource[key];
      }
      return string.Empty;
    }


    private Dictionary<string, string> _showSource = new Dictionary<string, string>();
    /// <summary>
    /// Kept apart from the load source, so clicks, impressions and show failures are attributed to
    /// the Show caller rather than the Load caller.
    /// </summary>
    public void SetShowSource(string key, string source)
    {
      if (_showSource.ContainsKey(key))
      {
        _showSource[key] = source;
      }
      else
      {
        _showSource.Add(key, source);
      }
    }

    public string GetShowSource(string key)
    {
      if (_showSource.ContainsKey(key))
      {
        return _showSource[key];
      }
      return string.Empty;
    }

    /// <summary>
    /// Records the request event, then starts the load timer and stores the source that OnLoaded or
    /// OnLoadError later reads for the same unit.
    /// </summary>
    public void Load(string unitId, string source)
    {
      CollectAdData(AnalyticsDefine.AD_REQUEST, unitId, "", -1, source);
      SetStartTime(unitId);
      SetLoadSource(unitId, source);
    }

    /// <summary>
    /// The timer restarts here, so OnShow and OnShowFailed measure time from this call.
    /// </summary>
    public void Show(string unitId, string source)
    {
      CollectAdData(AnalyticsDefine.AD_REQUIRE, unitId, "", -1, source);
      SetShowSource(unitId, source);
      SetStartTime(unitId);
    }
    // 加载成功
    public void OnLoaded(string unitId)
    {
      long loadTime = GetLoadTime(unitId);
      string source = GetLoadSource(unitId);
      CollectAdData(AnalyticsDefine.AD_RESPONSE, unitId, "success", loadTime, source);
    }

    // 加载失败
    public void OnLoadError(string unitId, string message, Action onFailed = null)
    {
      // The failure callback is optional and goes through Loom.QueueOnMainThread; only Reward
      // passes one.
      long loadTime = GetLoadTime(unitId);
      string source = GetLoadSource(unitId);
      CollectAdData(AnalyticsDefine.AD_RESPONSE, unitId, message, loadTime, source);
      Loom.QueueOnMainThread(() =>
      {
        if (onFailed != null)
        {
          onFailed();
        }
      });
    }

    // 点击
    public void OnClick(string unitId)
    {
      CollectAdData(AnalyticsDefine.AD_CLICK, unitId, "", -1, GetShowSource(unitId));
    }

    // 广告打开
    public void OnShow(string unitId, Action onShow = null)
    {
      CollectAdData(AnalyticsDefine.AD_SHOW, unitId, "", GetLoadTime(unitId), GetShowSource(unitId));
      Loom.QueueOnMainThread(() =>
      {
        if (onShow != null)
        {
          onShow();
        }
      });
    }

    // 广告显示失败
    public void OnShowFailed(string unitId, string message, Action onFailed = null)
    {
      CollectAdData(AnalyticsDefine.AD_SHOW_FAILED, unitId, message, GetLoadTime(unitId), GetShowSource(unitId));
      Loom.QueueOnMainThread(() =>
      {
        if (onFailed != null)
        {
          onFailed();
        }
      });
    }

    // 广告关闭 isRewarded :true 触发了奖励
    public void OnClose(string unitId, bool isRewarded = false, Action<bool> onRewarded = null, Action onClose = null)
    {
      // No analytics event is sent on close. Inside the queued action the reward callback runs
      // before the close callback, so the rewarded flag arrives before any close handling.
      Loom.QueueOnMainThread(() =>
      {
        if (onRewarded != null)
        {
          onRewarded(isRewarded);
        }
        if (onClose != null)
        {
          onClose();
        }
      });
    }
  }
  #endregion Common

  #region Interstitial
  /// <summary>
  /// Load registers this object as listener on first use and requests the unit. Show stores the
  /// close and show callbacks that the later impression and close events use.
  /// </summary>
  public class Interstitial : SimpleSingleton<Interstitial>, MopubWrapper.InterstitialListener
  {
    private bool isInited = false;

    public void Init()
    {
      // 设置 插入式广告监听
      MopubWrapper.GetSingleton().SetInterstitialListener(this);
      isInited = true;
    }

    public void Load(string key, string source)
    {
      Debug.Log("Mopub inter load");

      GameUtil.TryCatchAction(() =>
      {
        if (!isInited)
          Init();

        MopubWrapper.GetSingleton().LoadInterstitial(key);
      });

      Common.GetSingleton().Load(key, source);
    }

    public bool isAvaiable(string key)
    {
      return GameUtil.TryCatchAction(() =>
      {
        return MopubWrapper.GetSingleton().IsInterstitialLoaded(key);
      });
    }

    private Action _onClose;
    private Action _onShow;

    /// <summary>
    /// The callbacks are held in single fields, so a second Show before the first closes replaces
    /// them, and only the newer ones run.
    /// </summary>
    public void Show(string key, string source, Action onClose, Action onShow = null)
    {
      _onClose = onClose;
      _onShow = onShow;

      Debug.LogFormat("Ixlenia UpAdBoker Show {0} success", key);
      MopubWrapper.GetSingleton().ShowInterstitial(key);
      Common.GetSingleton().Show(key, source);
    }

    public void OnInterstitialLoad(string unitId)
    {
      Debug.LogFormat("Mopub Ad Interstitial load , unitId:{0}.", unitId);
      Common.GetSingleton().OnLoaded(unitId);
    }

    public void OnInterstitialFail(string unitId, string errorMsg)
    {
      Debug.LogFormat("Mopub Ad Interstitial load fail , with message: {0} , unitId:{1}", errorMsg, unitId);
      Common.GetSingleton().OnLoadError(unitId, errorMsg);
    }
    public void OnInterstitialImpression(string unitId)
    {
      Debug.Log("Mopub Ad Interstitial showed !");
      Common.GetSingleton().OnShow(unitId, _onShow);
      Common.GetSingleton().OnVideoWatch(true);
    }
    public void OnInterstitialClick(string unitId)
    {
      Debug.Log("Mopub Ad Interstitial Click !");
      Common.GetSingleton().OnClick(unitId);
    }
    public void OnInterstitialClose(string unitId)
    {
      Debug.Log("Mopub Ad Interstitial Close !");
      // Interstitials carry no reward: false and a null reward callback are passed, so only
      // _onClose runs.
      Common.GetSingleton().OnClose(unitId, false, null, _onClose);
      Common.GetSingleton().OnVideoWatch(false);
    }
  }
  #endregion Interstitial

  #region Reward
  /// <summary>
  /// Handles the single unit held in key. Load registers the listener and requests the ad, Show
  /// stores four callbacks that the later SDK events use, and availability changes go out through
  /// CallVideoStateChange.
  /// </summary>
  public class Reward : SimpleSingleton<Reward>, MopubWrapper.RewardAdListener
  {
    public string key = "YOUR_REWARD_AD_UNIT_ID";

    private Action<bool> calleeVideoStateChange;

    public void Init()
    {
      isInited = true;
    }

    public void Load(string source)
    {
      if (!isInited)
        Init();

      // Set on the first Load; until then CallVideoStateChange has no target and does nothing.
      if (calleeVideoStateChange == null) calleeVideoStateChange = Common.GetSingleton().OnVideoStateChange;
      GameUtil.TryCatchAction(() =>
      {
        // 设置广告回调
        MopubWrapper.GetSingleton().SetRewardAdListener(this);
        MopubWrapper.GetSingleton().LoadReward(key);
      });

      // Reports what is loaded right now; the result of this request arrives later through
      // OnRewardAdLoad or OnRewardAdFail.
      CallVideoStateChange(isAvaiable);

      Common.GetSingleton().Load(key, source);
    }

    public bool isAvaiable
    {
      get
      {
        return MopubWrapper.GetSingleton().IsRewardLoaded(key);
      }
    }

    private Action<bool> onRewarded;
    private Action onClosed;
    private Action onShow;
    private Action onFailed;

    public string errorText;
    private bool isInited = false;

    /// <summary>
    /// The callbacks stay in fields until the next Show replaces them; onFailed is also cleared by
    /// a load failure or a close.
    /// </summary>
    public void Show(string source, Action<bool> onReward, Action onClose, Action onShow, Action onFailed)
    {
      this.onShow = onShow;
      this.onRewarded = onReward;
      onClosed = onClose;
      this.onFailed = onFailed;

      Common.GetSingleton().Show(key, source);

      MopubWrapper.GetSingleton().ShowReward(key);
      CallVideoStateChange(isAvaiable);
    }


    /// <summary>
    /// The flag is captured when queued, not when the action runs.
    /// </summary>
    public void CallVideoStateChange(bool _isAvaiable)
    {
      Loom.QueueOnMainThread(() =>
      {
        calleeVideoStateChange?.Invoke(_isAvaiable);
      });
    }

    // 视频加载成功
    public void OnRewardAdLoad(string unitId)
    {
      Debug.LogFormat("Mopub Ad Video load , unitId:{0}.", unitId);
      Common.GetSingleton().OnLoaded(unitId);
      CallVideoStateChange(true);
    }

    // 视频加载失败
    public void OnRewardAdFail(string unitId, string errorMsg)
    {
      Debug.LogFormat("Mopub Ad Video load fail , with message: {0} , unitId:{1}", errorMsg, unitId);
      // Passes the fail callback stored by the last Show, or null if none is pending.
      Common.GetSingleton().OnLoadError(unitId, errorMsg, onFailed);
      // The fail callback belongs to one Show; a later failed reload must not run it again.
      onFailed = null;
      CallVideoStateChange(false);
    }

    // 视频在客户端显示
    public void OnRewardAdImpression(string unitId)
    {
      Common.GetSingleton().OnVideoWatch(true);
      Common.GetSingleton().OnShow(unitId, onShow);
    }
    // 点击广告
    public void OnRewardAdClick(string unitId)
    {
      Common.GetSingleton().OnClick(unitId);
    }

    // 广告关闭 (可能完整播放完毕，可能中途退出)
    public void OnRewardAdClose(string unitId, bool isRewarded)
    {
      Debug.Log("Mopub HandleRewardBasedVideoClosed event received");
      // isRewarded from the SDK decides what onRewarded receives; both callbacks stay in their
      // fields after this.
      Common.GetSingleton().OnClose(unitId, isRewarded, onRewarded, onClosed);
      // The show has ended, so its fail callback must not run on a later load failure.
      onFailed = null;
      // Reported as unavailable until the next OnRewardAdLoad reports true.
      CallVideoStateChange(false);
      Common.GetSingleton().OnVideoWatch(false);
    }
  }
  #endregion Reward

  #region Banner
  /// <summary>
  /// 横幅广告
  /// </summary>
  public class Banner : SimpleSingleton<Banner>, MopubWrapper.BannerListener
  {
    private string key = "YOUR_BANNER_AD_UNIT_ID";
    /// <summary>
    /// Set by HideBanner and cleared by Show. While it is set, an impression hides the banner again
    /// instead of counting as a show.
    /// </summary>
    private bool isClosed = false;

    private string TAG { get { return "Banner " + key; } }

    public void Load(string source)
    {
      AdManager.Log(TAG, "Load " + source);

      // The request is recorded before the SDK call, so it is logged even if that call throws
      // inside TryCatchAction.
      Common.GetSingleton().Load(key, source);

      GameUtil.TryCatchAction(() =>
      {
        // 设置广告回调
        MopubWrapper.GetSingleton().SetBannerListener(this);
        MopubWrapper.GetSingleton().LoadBanner(key);
      });
    }

    public bool IsAvaiable
    {
      get
      {
        var ret = MopubWrapper.GetSingleton().IsBannerLoaded(key);
        AdManager.Log(TAG, "IsAvaiable " + ret.ToString());
        return ret;
      }
    }


    private Action _onClose;
    private Action _onShow;

    /// <summary>
    /// Converts nativeUI.root into a screen rectangle with a top-left origin and scaled size, then
    /// asks the SDK to place the banner there.
    /// </summary>
    public void Show(UGUINativeAdUI nativeUI, string source, Action onShow = null, Action onClose = null)
    {
      AdManager.Log(TAG, "Show " + source);

      _onShow = onShow;
      _onClose = onClose;
      isClosed = false;

      // List.Find returns null when no camera has the uiCamera tag, so in that case the search
      // repeats on the next Show.
      if (SimpleSingleton<AdManager>.GetSingleton().uiCamera == null)
      {
        SimpleSingleton<AdManager>.GetSingleton().uiCamera = Camera.allCameras.ToList().Find(c => c.tag == "uiCamera");
      }

      Vector2 scale = nativeUI.scale;
      RectTransform root = nativeUI.root;
      Vector2 pos = SimpleSingleton<AdManager>.GetSingleton().GetLeftTopPos(SimpleSingleton<AdManager>.GetSingleton().uiCamera, root, scale);
      // The size is scaled by the same factor as the edge offsets in GetLeftTopPos.
      Vector2 size = GameUtil.ScaleVector(root.rect.size, scale);
      Rect rect = new Rect(pos, size);

      Debug.LogFormat("Ixlenia UpAdbanner Show {0} success", key);
      MopubWrapper.GetSingleton().ShowBanner(key, rect);
      Common.GetSingleton().Show(key, source);
    }

    public void HideBanner(string source)
    {
      AdManager.Log(TAG, "Hide " + source);

      // Set before closing, so a later impression closes the banner again instead of reporting a
      // show.
      isClosed = true;
      CloseBanner();
    }
    /// <summary>
    /// Queues the stored close callback and hides the banner. _onClose is not cleared, so each call
    /// here and each OnBannerClose queues it again.
    /// </summary>
    private void CloseBanner()
    {
      AdManager.Log(TAG, "CloseBanner ");
      Common.GetSingleton().OnClose(key, false, null, _onClose);
      MopubWrapper.GetSingleton().HideBanner(key);
    }

    public void OnBannerClick(string unitId)
    {
      AdManager.Log(TAG, "OnBannerClick " + unitId);
      Common.GetSingleton().OnClick(unitId);
    }
    public void OnBannerClose(string unitId)
    {
      AdManager.Log(TAG, "OnBannerClose " + unitId);
      Common.GetSingleton().OnClose(unitId, false, null, _onClose);
    }
    public void OnBannerImpression(string unitId)
    {
      AdManager.Log(TAG, "OnBannerImpression " + unitId);

      if (isClosed)
      {
        Debug.Log("Mopub HandleAdBanner auto close on impress !");
        CloseBanner();
      }
      else
      {
        Common.GetSingleton().OnShow(unitId);

        if (_onShow != null)
        {
          // Queued to the main thread like the other ad callbacks.
          Loom.QueueOnMainThread(_onShow);
        }
        Debug.Log("Mopub HandleAdBanner on impress !");
      }
    }

    public void OnBannerLoad(string unitId)
    {
      AdManager.Log(TAG, "OnBannerLoad " + unitId);
      Common.GetSingleton().OnLoaded(unitId);
    }
    public void OnBannerFail(string unitId, string errorMsg)
    {
      AdManager.Log(TAG, "OnBannerFail " + unitId + " error:" + errorMsg);
      Common.GetSingleton().OnLoadError(unitId, errorMsg);
    }
  }
  #endregion Banner

  #region Native
  /// <summary>
  /// 原生广告
  /// </summary>
  public class Native : SimpleSingleton<Native>, MopubWrapper.NativeAdListener
  {
    /// <summary>
    /// Keyed by unit; holds the UI passed to the first Show of each unit until Dispose removes the
    /// entry.
    /// </summary>
    private Dictionary<string, object> _nativeAdViews = new Dictionary<string, object>();

    /// <summary>
    /// Single fields shared by all units. A later Load or Show replaces them, and a pending load
    /// result then goes to the newer callback.
    /// </summary>
    private Action<string, bool> _onLoadFinish;
    private Action _onClose;

    private void CallLoadFinish(string key, bool isSuccess)
    {
      // _onLoadFinish is read when the queued action runs, not when it is queued.
      Loom.QueueOnMainThread(() =>
      {
        if (_onLoadFinish != null)
        {
          _onLoadFinish(key, isSuccess);
        }
      });
    }

    public void Load(string key, string source, Action<string, bool> onLoadFinish = null)
    {
      Debug.Log("Mopub native load:" + key);

      Common.GetSingleton().Load(key, source);

      // Replaced even with null, which drops any earlier callback.
      _onLoadFinish = onLoadFinish;

      GameUtil.TryCatchAction(() =>
      {
        // 设置广告回调
        MopubWrapper.GetSingleton().SetNativeListener(key, this);
        MopubWrapper.GetSingleton().LoadNative(key);
      });
    }

    public bool IsAvaiable(string key)
    {
      return GameUtil.TryCatchAction(() =>
      {
        bool ret = MopubWrapper.GetSingleton().IsNativeLoaded(key);
        Debug.Log("XXXXX IsAvaiable = " + ret);
        return ret;
      });

    }
    public bool IsShowing(string key)
    {
      // True only between Show and Dispose for the key; HideNative does not clear it.
      return _nativeAdViews.ContainsKey(key) && _nativeAdViews[key] != null;
    }

    public void Show(UGUINativeAdUI nativeUI, string key, string source, Action onClose)
    {
      _onClose = onClose;

      Common.GetSingleton().Show(key, source);

      // A second Show for a key that is still listed keeps the first UI object.
      if (!_nativeAdViews.ContainsKey(key))
      {
        _nativeAdViews.Add(key, nativeUI);
      }

      Debug.Log("ShowNative:pos:" + nativeUI.rootPos + ", size:" + nativeUI.rootSize);
      MopubWrapper.GetSingleton().ShowNative(key, nativeUI.rootPos, nativeUI.rootSize);
    }

    /// <summary>
    /// Hides only on the SDK side: no close callback is queued, and the entry stays until Dispose.
    /// </summary>
    public void HideNative(string key, string source)
    {
      Debug.Log("Mopub ADBase HideNative");
      MopubWrapper.GetSingleton().HideNative(key);
    }

    /// <summary>
    /// Removes the view entry and queues the stored close callback, even when the key was not
    /// listed.
    /// </summary>
    public void Dispose(string key)
    {
      GameUtil.TryCatchAction(() =>
      {
        if (_nativeAdViews.ContainsKey(key))
        {
          Debug.Log("Mopub HideNative--->");
          _nativeAdViews.Remove(key);
        }
        else
        {
          Debug.Log("Mopub upArpuNativeAdView is null");
        }
        Common.GetSingleton().OnClose(key, false, null, _onClose);
      });
    }

    #region NativeAdListener
    public void OnNativeLoad(string unitId)
    {
      Debug.Log("Mopub Native onAdLoaded:" + unitId);
      Common.GetSingleton().OnLoaded(unitId);
      CallLoadFinish(unitId, true);
    }

    public void OnNativeFail(string unitId, string errorMsg)
    {
      Debug.Log("Mopub Native onAdLoadFail:" + unitId + ", error:" + errorMsg);
      Common.GetSingleton().OnLoadError(unitId, errorMsg);
      CallLoadFinish(unitId, false);
    }

    public void OnNativeImpression(string unitId)
    {
      Debug.Log("Mopub Native onAdImpressed:" + unitId);
      Common.GetSingleton().OnShow(unitId);

      // Only the full-screen native unit counts as a video being watched; OnNativeClose clears the
      // flag for the same unit.
      if (unitId == ADDefine.AD_UNIT_NATIVE_FULL)
      {
        Common.GetSingleton().OnVideoWatch(true);
      }
    }

    public void OnNativeClick(string unitId)
    {
      Debug.Log("Mopub Native onAdClicked:" + unitId);
      Common.GetSingleton().OnClick(unitId);

      // Besides the analytics event, native clicks are broadcast as AD_CLICK with the native
      // subtype.
      Message.Send(MsgType.AD_CLICK, MsgSubType.AD_Native);
    }

    public void OnNativeClose(string unitId)
    {
      // Closing goes through Dispose, so the entry is removed and the close callback is queued.
      Dispose(unitId);
      if (unitId == ADDefine.AD_UNIT_NATIVE_FULL)
      {
        Common.GetSingleton().OnVideoWatch(false);
      }
    }
    public void SetMaxNativeFullClick(int value)
    {
      MopubWrapper.GetSingleton().SetMaxNativeFullClick(value);
    }
    #endregion
  }
  #endregion Native
}
