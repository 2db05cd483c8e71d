using UI;
using System.Diagnostics;

public sealed class AdTool
{
    static readonly AdTool _inst = new AdTool();
    public static AdTool inst
    {
        get
        {
            return _inst;
        }
    }

    private static readonly string TAG = "AdTool";

    private bool isAdUnlock = true;
    public bool IsAdUnlock
    {
        get
        {
            return isAdUnlock;
        }
        set
        {

            Log(TAG, "set::isAdUnlock() value = " + value.ToString());
            isAdUnlock = value;
            PrefsManager.inst.SetBool("app_is_ad_unlock", isAdUnlock);
        }
    }

    public bool IsNoAd
    {
        get
        {
            return false;
        }
    }

    bool isRewardUnlock = true;
    public bool IsRewardUnlock
    {
        get
        {
            return isRewardUnlock;
        }
        set
        {
            isRewardUnlock = value;
        }
    }

    public bool IsRemovedAds
    {
        get
        {
            return false;
        }
    }

    public float lastShowIntTime = int.MinValue;

    public AdTool()
    {
        isAdUnlock = true;
        IsRewardUnlock = true;
        isAdUnlock = PrefsManager.inst.GetBool("app_is_ad_unlock", isAdUnlock);
    }

    public void Init()
    {
        UnityEngine.Debug.Log("Init");
        Log("Init", "");
        if (IsNoAd)
        {
            Log("Init  IsNoAd", "");
            return;
        }
        SimpleSingleton<AdManager>.GetSingleton().Init();
    }
    public void UnlockAd()
    {
        if (IsNoAd)
        {
            return;
        }
        if (!IsAdUnlock)
        {
            IsAdUnlock = true;
            RequestDefault("FirstUnlock");
        }
    }

    public void UnlockRewardAd()
    {
        if (IsNoAd)
        {
            return;
        }
        if (!IsRewardUnlock)
        {
            IsRewardUnlock = true;
            RequestReward("FirstVideoUnlock");
        }
    }

    public void RequestDefault(string source)
    {
        Log("RequestDefault ", source);
        if (IsNoAd)
        {
            return;
        }
        RequestReward(source);
        RequestBannerDefault(source);
        RequestNative(source);
        RequestNativeBanner(source);
        RequestIntDefault(source);
        RequestAppresume(source);
    }

    public bool IsBannerAvaiable()
    {
        Log("Banner IsAvaiable ", "");
        if (IsNoAd)
        {
            return true;
        }
        var ret = GameUtil.TryCatchAction(() =>
        {
            return SimpleSingleton<AdManager.Banner>.GetSingleton().IsAvaiable;
        });
        Log("Banner IsAvaiable " + ret.ToString(), "");
        return ret;
    }

    bool isBannerShow;
    public bool IsBannerShow()
    {
        return isBannerShow;
    }

    public void RequestBannerDefault(string source)
    {
        GameUtil.TryCatchAction(() =>
        {
            SimpleSingleton<AdManager.Banner>.GetSingleton().Load(source);
        });
    }

    public bool ShowBannerDefault(UGUINativeAdUI nativeUI, string source)
    {
        Log("Banner Show", source);
        if (!IsAdUnlock)
        {
            return false;
        }
        if (IsRemovedAds)
        {
            return false;
        }
        if (IsNoAd)
        {
            return false;
        }
        bool ret = false;
        if (IsBannerAvaiable() && !IsBannerShow())
        {
            GameUtil.TryCatchAction(() =>
            {
#if !UNITY_EDITOR
                SimpleSingleton<AdManager.Banner>.GetSingleton().Show(nativeUI, source, () => { }, null);
#endif
            });
            ret = true;
            isBannerShow = true;
        }
        return ret;
    }
    public void HideBannerDefault(string source)
    {
        isBannerShow = false;
        Log("Banner Hide", source);
        GameUtil.TryCatchAction(() =>
        {
            SimpleSingleton<AdManager.Banner>.GetSingleton().HideBanner(source);
        });

        Loom.QueueOnMainThread(() =>
        {
            RequestBannerDefault(source);
        }, 0.1f);
    }




    public bool IsAppresumeAvaiable()
    {
        if (IsNoAd)
        {
            return true;
        }
        return SimpleSingleton<AdManager.Interstitial>.GetSingleton().isAvaiable(ADDefine.AD_UNIT_INT_RESUME);
    }

    public void RequestAppresume(string source)
    {
        if (IsNoAd)
        {
            return;
        }
        if (IsRemovedAds)
        {
            return;
        }
        if (!IsAdUnlock)
        {
            return;
        }
        if (!IsAppresumeAvaiable())
        {
            SimpleSingleton<AdManager.Interstitial>.GetSingleton().Load(ADDefine.AD_UNIT_INT_RESUME, source);
        }
    }

    public void ShowAppresume()
    {
        UnityEngine.Debug.Log("IntPause ShowAppresume");
        if (IsNoAd)
        {
            return;
        }
        if (!IsAdUnlock)
        {
            return;
        }
        if (IsRemovedAds)
        {
            return;
        }
        if (!IsAppresumeAvaiable())
        {
            return;
        }
        OnAdsWatchChange(true);
        SimpleSingleton<AdManager.Interstitial>.GetSingleton().Show(ADDefine.AD_UNIT_INT_RESUME, AnalyticsPlace.AppResume.ToString(), () =>
          {
              OnAdsWatchChange(false);
              RequestAppresume("ResumeAdClosed");
          });
    }

    public bool IsNormalAvaiable()
    {
        Log("Int IsNormalAvaiable", "");
        if (IsNoAd)
        {
            return true;
        }
        return SimpleSingleton<AdManager.Interstitial>.GetSingleton().isAvaiable("INTERSTITIAL_PLACEMENT_ID");
    }
    public void RequestIntDefault(string source)
    {
        Log("Int Request", source);
        if (IsNoAd)
        {
            return;
        }
        if (IsRemovedAds)
        {
            return;
        }
        if (!IsNormalAvaiable())
        {
            SimpleSingleton<AdManager.Interstitial>.GetSingleton().Load("INTERSTITIAL_PLACEMENT_ID", source);
        }
    }
    public bool ShowIntAd(string source, System.Action onClose = null, System.Action onShow = null, bool forced = false)
    {
        Log(TAG, "Int Show source = " + source + ", IsAdUnlock =" + IsAdUnlock.ToString());

        var isTimeLimit = UnityEngine.Time.time - lastShowIntTime <= RemoteConfig.Instance.intAdTimeDt;
        if (!IsAdUnlock || IsRemovedAds || IsNoAd || (isTimeLimit && !forced))
        {
            Log(string.Format("Int ShowIntAd Error !IsAdUnlock={0} CharModel.inst.IsRemovedAds = {1} isTimeLimit = {2}", !IsAdUnlock, IsRemovedAds, isTimeLimit), source);
            if (onClose != null)
            {
                onClose();
            }
            AnalyticsTool.inst.EventBuild(AnalyticsDefine.EVENT_INTERSTITIAL_DISABLED);
            return false;
        }
        else if (!IsNormalAvaiable())
        {
            RequestIntDefault(source);
            if (onClose != null)
            {
                onClose();
            }
            AnalyticsTool.inst.EventBuild(AnalyticsDefine.EVENT_INTERSTITIAL_NOT_READY);
            return false;
        }

        OnAdsWatchChange(true);
        SimpleSingleton<AdManager.Interstitial>.GetSingleton().Show("INTERSTITIAL_PLACEMENT_ID", source, () =>
        {
            if (onClose != null)
            {
                onClose();
            }
            OnAdsWatchChange(false);
            lastShowIntTime = UnityEngine.Time.time;
            Loom.QueueOnMainThread(() =>
            {
                RequestIntDefault("IntAdClosed");
            }, 0.1f);
        }, onShow);

        return true;
    }



    //激励视频

    public bool IsRewardAvaiable(bool isTip = false)
    {
        if (IsNoAd)
        {
            return false;
        }
        var ret = GameUtil.TryCatchAction(() =>
        {
            return SimpleSingleton<AdManager.Reward>.GetSingleton().isAvaiable;
        });
        Log("RewardVideo IsAvaiable", "-" + ret.ToString());
        if (isTip && !ret)
        {
            ContextManager.PushTip(LocalizationManager.GetText(88006, "正在加载视频，请稍等。"));
        }
        return ret;
    }

    public void RequestReward(string source)
    {
        Log("RewardVideo Request", source);
        if (IsNoAd)
        {
            return;
        }
        if (!isRewardUnlock)
        {
            return;
        }
        if (!IsRewardAvaiable())
        {
            GameUtil.TryCatchAction(() =>
            {
                SimpleSingleton<AdManager.Reward>.GetSingleton().Load(source);
            });
        }
    }
    public bool ShowVideo(string source, System.Action onReward, System.Action onClosedOrFail = null, System.Action onShow = null, System.Action onFailed = null, bool isResume = true)
    {
        Log("RewardVideo Show", source);
        if (IsNoAd)
        {
            AnalyticsTool.inst.EventBuild(AnalyticsDefine.EVENT_RV_DISABLED);
            return false;
        }
        else if (!IsRewardUnlock)
        {
            AnalyticsTool.inst.EventBuild(AnalyticsDefine.EVENT_RV_DISABLED);
            return false;
        }
        else if (!IsRewardAvaiable(true))
        {
            AnalyticsTool.inst.EventBuild(AnalyticsDefine.EVENT_RV_NOT_READY);
            return false;
        }
        OnAdsWatchChange(true);
        Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_PAUSE);
        SimpleSingleton<AdManager.Reward>.GetSingleton().Show(source, (isReward) =>
        {
            if (!isReward)
            {
                AnalyticsTool.inst.EventBuild(AnalyticsDefine.EVENT_RED_PACKET_ERROR, AnalyticsDefine.CODE, 88004.ToString());
            }
            if (isReward && onReward != null)
            {
                Log("Reward OnReward", source);
                onReward();
            }
        }, () =>
        {
            if (isResume)
            {
                Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_RESUME);
            }
            OnAdsWatchChange(false);
            if (onClosedOrFail != null)
            {
                Log("Reward onClosedOrFail", source);
                onClosedOrFail();
            }
            Timer.Register(0.1f, () =>
            {
                Loom.QueueOnMainThread(() =>
                {
                    RequestReward("RewardAdClosed");
                });
            });
        }, onShow, () =>
        {
            if (isResume)
            {
                Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_RESUME);
            }
            OnAdsWatchChange(false);
            Log("RewardVideo Show Failed", source);
            if (onFailed != null)
            {
                onFailed();
                onFailed = null;
            }
            if (onClosedOrFail != null)
            {
                onClosedOrFail();
            }
            AnalyticsTool.inst.EventBuild(AnalyticsDefine.EVENT_RED_PACKET_ERROR, AnalyticsDefine.CODE, 88005.ToString());
            RequestReward("RewardAdFailed");
        });

        return true;
    }

    //激励视频 end


    public bool IsNativeAvaiable()
    {
        Log("NativeDefault IsAvaiable", "");
        if (IsNoAd)
        {
            return true;
        }
        return GameUtil.TryCatchAction(() =>
        {
            return SimpleSingleton<AdManager.Native>.GetSingleton().IsAvaiable("NATIVE_PLACEMENT_ID");
        });
    }
    public void RequestNative(string source)
    {
        Log("NativeDefault Request", source);
        if (IsNoAd)
        {
            return;
        }
        if (IsRemovedAds)
        {
            return;
        }
        if (!IsNativeAvaiable())
        {
            GameUtil.TryCatchAction(() =>
            {
                SimpleSingleton<AdManager.Native>.GetSingleton().Load("NATIVE_PLACEMENT_ID", source, null);
            });
        }
    }
    //Native ad
    public bool ShowNativeDefault( UGUINativeAdUI nativeAd,  string source, System.Action onClose = null)
    {
        Log("NativeDefault Show IsAdUnlock = " + IsAdUnlock.ToString() + ", IsRemovedAds = " + IsRemovedAds.ToString() + ", IsNoAd = " + IsNoAd.ToString(), source);
        if (!IsAdUnlock)
        {
            return false;
        }
        if (IsRemovedAds)
        {
            return false;
        }
        if (IsNoAd)
        {
            return false;
        }
        bool ret = false;
        if (IsNativeAvaiable())
        {
            GameUtil.TryCatchAction(() =>
            {
                SimpleSingleton<AdManager.Native>.GetSingleton().Show(nativeAd, "NATIVE_PLACEMENT_ID", source, onClose);
            });
          ret = true;
        }
        return ret;
    }



    public void HideNativeDefault(string source)
    {
        Log("NativeDefault Hide", source);
        GameUtil.TryCatchAction(() =>
        {
            SimpleSingleton<AdManager.Native>.GetSingleton().HideNative("NATIVE_PLACEMENT_ID", source);
        });
        //延时下一帧，免得HideNative销毁了广告view还被使用了(normal连接process)
        Loom.QueueOnMainThread(() =>
        {
            RequestNative(source);
        }, 0.1f);
    }


    public bool IsNativeFullAvaiable()
    {
        Log("NativeFull isAvaiable", "");
        if (IsNoAd)
        {
            return true;
        }
        return GameUtil.TryCatchAction(() =>
        {
            return SimpleSingleton<AdManager.Native>.GetSingleton().IsAvaiable(ADDefine.AD_UNIT_NATIVE_FULL);
        });
    }
    public bool IsNativeFullShowing()
    {
        Log("NativeFull isShowing", "");
        if (IsNoAd)
        {
            return true;
        }
        return GameUtil.TryCatchAction(() =>
        {
            return SimpleSingleton<AdManager.Native>.GetSingleton().IsShowing(ADDefine.AD_UNIT_NATIVE_FULL);
        });
    }

    public void RequestNativeFull(string source)
    {
        Log("NativeFull request", source);
        if (IsNoAd)
        {
            return;
        }
        if (IsRemovedAds)
        {
            return;
        }
        if (!IsNativeFullAvaiable())
        {
            SimpleSingleton<AdManager.Native>.GetSingleton().Load(ADDefine.AD_UNIT_NATIVE_FULL, source, (key, isSuccess) =>
            {
                if (key == ADDefine.AD_UNIT_NATIVE_FULL && !isSuccess)
                {
                    RequestIntDefault(source);
                    RequestAppresume(source);
                }
            });
        }
    }

    public bool IsNativeBannerAvaiable()
    {
        if (IsNoAd)
        {
            return true;
        }
        return GameUtil.TryCatchAction(() =>
        {
            return SimpleSingleton<AdManager.Native>.GetSingleton().IsAvaiable(ADDefine.AD_UNIT_NATIVE_BANNER);
        });
    }

    public bool IsNativeBannerShowing()
    {
        if (IsNoAd)
        {
            return true;
        }
        return GameUtil.TryCatchAction(() =>
        {
            return SimpleSingleton<AdManager.Native>.GetSingleton().IsShowing(ADDefine.AD_UNIT_NATIVE_BANNER);
        });
    }
    public void RequestNativeBanner(string source)
    {
        if (IsNoAd)
        {
            return;
        }
        if (IsRemovedAds)
        {
            return;
        }
        if (!IsNativeBannerAvaiable())
        {
            SimpleSingleton<AdManager.Native>.GetSingleton().Load(ADDefine.AD_UNIT_NATIVE_BANNER, source, null);
        }
    }

    public bool ShowNativeBannerDefault(UGUINativeAdUI nativeUI, string source, System.Action onClose = null)
    {
        UnityEngine.Debug.Log("ShowNativeBannerDefault");
        if (!IsAdUnlock)
        {
            return false;
        }
        if (IsRemovedAds)
        {
            return false;
        }
        if (IsNoAd)
        {
            return false;
        }
        bool ret = false;
        if (IsNativeBannerAvaiable())
        {
            SimpleSingleton<AdManager.Native>.GetSingleton().Show(nativeUI, ADDefine.AD_UNIT_NATIVE_BANNER, source, onClose);
            ret = true;
        }
        return ret;
    }


    public void HideNativeBannerDefault(string source)
    {
        UnityEngine.Debug.Log("HideNativeBannerDefault");
        SimpleSingleton<AdManager.Native>.GetSingleton().HideNative(ADDefine.AD_UNIT_NATIVE_BANNER, source);
        //延时下一帧，免得HideNative销毁了广告view还被使用了(normal连接process)
        Loom.QueueOnMainThread(() =>
        {
            RequestNativeBanner(source);
        }, 0.1f);
    }


    //Native ad end


    //Ad tip
    [Conditional("ENABLE_AD_LOG")]
    public void ShowTip(string hint)
    {
        UnityEngine.Debug.Log(hint);
    }

    public void Log(string tag, string source)
    {
        UnityEngine.Debug.LogFormat("AdTool tag:{0} , source:{1}.", tag, source);
    }
    //Ad tip end

    public void SendEventAD(string type, string adUnit, string platform, string source)
    {
    }

    bool _isShowing;
    public bool IsShowing
    {
        get
        {
            return _isShowing;
        }
        set
        {
            UnityEngine.Debug.Log("Ixlenia set IsShowing:" + value.ToString());
            _isShowing = value;
        }
    }

    void OnAdsWatchChange(object obj)
    {
        var isWatching = (bool)obj;
        IsShowing = isWatching;
    }
}
