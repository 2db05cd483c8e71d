/*
 * Drives a UGUI panel that hosts a native ad. On enable it sizes itself once to the screen, and
 * callers show or hide it through Show, Hide or SetAvaiable, which ask AdTool to display or hide
 * the native ad and switch the background, placeholder and ad-background objects to match. While a
 * show is requested but the ad has not appeared, Update retries about once a second. Only the
 * LevelComplete type ever shows an ad, and Banner requests return early.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UI;

public class UGUINativeAdUI : MonoBehaviour
{
    private const float IntervalCheckTime = 1.0f;
    public GameObject adbgRoot;
    public GameObject unReadyView;
    public RectTransform bg;
    public RectTransform root;

    public RectTransform icon;
    public RectTransform btn;
    public RectTransform desc;
    public RectTransform title;
    public RectTransform img;
    public NativeAdType nativeAdType;
    [SerializeField]
    private bool isShow;
    /// <summary>
    /// Countdown for the Update retries; it starts at 0, so the first retry comes on the second
    /// checked frame and later ones about every IntervalCheckTime seconds.
    /// </summary>
    private float time;

    public string source;
    public bool IsCheck = false;
    public Color btnBgColor = Color.white;
    public Color titleColor = Color.white;
    public Color descTextColor = Color.white;
    public Color imgBgColor = Color.white;
    public Color bgColor = Color.white;

    public CutoutSafeArea safeArea;
    private bool isExitAd = false;
    private bool isFreeHint = false;
    private bool isInitAd = false;

    public Vector2 scale;
    public Vector2 rootPos;
    public Vector2 rootSize;
    private float height = 0;
    public Rect viewRect;

    public bool active = false;

    private bool isShowWhenPause = false;

    void OnEnable()
    {
        InitAd();
    }

    void OnDisable()
    {
        SetAvaiable(false);

        Message.RemoveListener(MsgType.CLOSE_UI, OnUIClose);
        Message.RemoveListener(MsgType.OPEN_UI, OnUIOpen);
    }
    void OnDestroy()
    {
        SetAvaiable(false);
    }

    void Update()
    {
        if (nativeAdType != NativeAdType.Banner)
        {
            if (!isShow && IsCheck)
            {
                if (time < 0)
                {
                    time = IntervalCheckTime;
                    SetAvaiable(true);
                }
                else
                {
                    time -= Time.deltaTime;
                }
            }
        }
    }

    public bool isPadScreen()
    {
        // A width-to-height ratio of 0.75 or more counts as a tablet: 1536x2048 gives exactly 0.75
        // and qualifies, while 1080x1920 gives 0.5625 and does not.
        return (float)Screen.width / (float)Screen.height >= 0.75f;
    }

    public void InitAd()
    {
        Debug.Log("InitAd() isInitAd = " + isInitAd);
        // The body runs once per component; later calls, including the one inside each
        // SetAvaiable, only log.
        if (!isInitAd)
        {
            isInitAd = true;
            Vector2 size = root.rect.size;
            // Taken from root before any scaling; its only use is the safe-area offset in
            // SetAvaiable.
            height = size.y;
            scale = new Vector2(Screen.width / LocalGlobalSetting.SCENE_WIDTH, Screen.height / LocalGlobalSetting.SCENE_HEIGHT);
            // LevelComplete uses one factor on both axes so the panel keeps its proportions; other
            // types scale each axis separately by the screen-to-scene ratio.
            if (nativeAdType == NativeAdType.LevelComplete)
            {
                if (isPadScreen())
                {
                    scale = new Vector2(LocalGlobalSetting.SCENE_HEIGHT / Screen.height, LocalGlobalSetting.SCENE_HEIGHT / Screen.height);
                }
                else
                {
                    scale = new Vector2(Screen.width / LocalGlobalSetting.SCENE_WIDTH, Screen.width / LocalGlobalSetting.SCENE_WIDTH);
                }
                transform.localScale = (Vector2)transform.localScale * scale;
            }
            else
            {
                transform.localScale = (Vector2)transform.localScale * scale;
            }
            // rootSize and viewRect use the scaled size, but rootPos is used unchanged.
            rootSize = GameUtil.ScaleVector(size, scale);
            if (nativeAdType == NativeAdType.Banner)
            {
                root.anchoredPosition = new Vector2(rootPos.x, -rootPos.y + GameUtil.GetSafeArea().y);
            }
            viewRect = new Rect(rootPos, rootSize);
            IsCheck = false;

            if (unReadyView)
            {
                unReadyView.SetActive(false);
            }

            if (adbgRoot)
            {
                adbgRoot.SetActive(false);
            }

            Message.AddListener(MsgType.CLOSE_UI, OnUIClose);
            Message.AddListener(MsgType.OPEN_UI, OnUIOpen);
        }
    }

    private void OnAdsWatchChange(object obj)
    {
        var bPause = (bool)obj;
        OnApplicationPause(bPause);
    }

    private void OnUIOpen(object arg)
    {
    }

    private void OnUIClose(object arg)
    {
    }

    private void SetAvaiable(bool value)
    {
        Debug.Log("SetAvaiable() value = " + value);
        // Banner returns before touching anything, so Show, Hide and SetAvaiable have no effect on
        // a banner panel.
        if (nativeAdType == NativeAdType.Banner)
        {
            return;
        }
        InitAd();
        // isShow records whether the ad actually appeared; it is false after any hide, and once
        // true it stops the Update retry.
        isShow = SetAdAvaiable(value);
        if (nativeAdType == NativeAdType.Banner)
        {
            if (safeArea)
            {
                safeArea.OfficeBottom = value && isShow ? height : 0;
            }
        }

        // unReadyView appears only when a show was requested but failed, adbgRoot follows the
        // request, and bg follows the actual result.
        if (unReadyView)
        {
            unReadyView.SetActive(value && !isShow);
        }

        if (adbgRoot)
        {
            adbgRoot.SetActive(value);
        }

        if (bg)
        {
            bg.gameObject.SetActive(isShow);
        }
    }

    public void SetAvaiable(bool value, bool isCheck, BaseView baseView = null, string _source = "")
    {
        Debug.LogFormat("SetAvaiable value:{0} , isCheck:{1} , view:{2} , type:{3} , source:{4}", value, isCheck, baseView, nativeAdType, _source);
        if (baseView != null)
        {
            safeArea = baseView.safeArea;
            source = baseView.source;
        }
        IsCheck = isCheck;
        SetAvaiable(value);
    }

    public void Show(BaseView baseView)
    {
        active = true;
        SetAvaiable(true, true, baseView);
    }
    public void Hide(BaseView baseView, bool needUnReady = false)
    {
        active = false;
        SetAvaiable(false, false, baseView);
        // SetAvaiable(false) has just turned unReadyView and adbgRoot off, so this turns them back
        // on to leave a placeholder where the ad was.
        if (needUnReady)
        {
            if (unReadyView)
            {
                unReadyView.SetActive(true);
            }

            if (adbgRoot)
            {
                adbgRoot.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only LevelComplete can report an available ad, by asking AdTool; every other type reports
    /// false.
    /// </summary>
    private bool IsAdAvaiable()
    {
        switch (nativeAdType)
        {
            case NativeAdType.Banner:
                return false;
            case NativeAdType.LevelComplete:
                return AdTool.inst.IsNativeAvaiable();
            default:
                return false;
        }
    }

    private bool SetAdAvaiable(bool value)
    {
        bool isAvaiable = false;
        switch (nativeAdType)
        {
            case NativeAdType.Banner:
                break;
            case NativeAdType.LevelComplete:
                {
                    if (value)
                    {
                        // The result of ShowNativeDefault becomes isShow; the completion callback
                        // passed here does nothing.
                        isAvaiable = AdTool.inst.ShowNativeDefault(this, source, () =>
                        {
                        });
                    }
                    else
                    {
                        AdTool.inst.HideNativeDefault(source);
                    }
                }
                break;
        }
        return isAvaiable;
    }

    private void OnApplicationPause(bool pause)
    {
    }
}
