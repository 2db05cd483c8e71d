/*
 * Runs the first cash-packet screen, which opens either for free or after a rewarded video and
 * then hands off to the second screen. OnOpenClick takes the free path or plays an ad. Both paths
 * call SendQuireReward, which registers a QUERY_REWARD listener and asks MonkeySDK for the reward.
 * OnQueryReward marks the server answer by setting _waitingForComplete. OnRewardSucceed pushes
 * RedPackageContext2 only once that flag is set, then pops this screen. The free packet is used up
 * by one click, because GameData.HasFreeRedPack is cleared right after the query is sent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ThirdInnerSdk;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class RedPackageContext1 : RedBaseContext
{
    public RedPackageContext1() : base(UIType.RedPackageView1)
    {
    }

    public static void Push()
    {
        ContextManager.PushContext(new RedPackageContext1(),true);
        // Every packet screen pauses gameplay when pushed. The resume is sent when the third
        // screen exits.
        Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_PAUSE);
    }
}

/// <summary>
/// 第一个红包
/// </summary>
public class RedPackageView1 : AnimateView
{
    public Button openRedPackageBtn;
    public Button closeBtn;
    public Image adIcon;
    public Sprite normalTitle;
    public Sprite newUserTitle;
    public Image titleImage;
    public Image closeImage;
    public Text title;
    public Transform root;
    /// <summary>
    /// Set once a reward query has returned. It gates the push of the second screen in
    /// OnRewardSucceed.
    /// </summary>
    private bool _waitingForComplete;
    /// <summary>
    /// Set by the video reward callback, so the close callback can tell whether a reward was
    /// granted.
    /// </summary>
    private bool _videoRewarded;

    private long timestamp;
    /// <summary>
    /// Event source label built in SendQuireReward, such as "ClickOpen_Free" or "ClickOpen_AD". The
    /// finish event in OnQueryReward reuses it.
    /// </summary>
    private string envsource;

    protected override void OnInit()
    {
        base.OnInit();

        Debug.Log($"RedPackageView1() GameData.HasFreeRedPack = {GameData.HasFreeRedPack}");

        openRedPackageBtn.onClick.AddListener(OnOpenClick);
        PlayBreathAnim(openRedPackageBtn.transform, 3);
        timestamp = System.DateTime.Now.Ticks;
    }


    private void SendQuireReward(bool hasInitialPack)
    {
        // The open button stays disabled until OnEnter enables it again, which blocks a second
        // query while one is pending.
        openRedPackageBtn.interactable = false;
        // The free path needs its own handler because no video callback will follow to call
        // OnRewardSucceed.
        if (hasInitialPack)
        {
            Message.AddListener(OPERATION.QUERY_REWARD, OnQueryRewardInitial);
        }
        else
        {
            Message.AddListener(OPERATION.QUERY_REWARD, OnQueryReward);
        }
        MonkeySDK.inst.QueryReward();
        // Read before OnOpenClick clears the flag, so a free click gives "ClickOpen_Free" and also
        // fires the first-open event.
        envsource = "ClickOpen" + (GameData.HasFreeRedPack ? "_Free" : "_AD");
        RedPacketManager.Instance.SendRedOpenSendEvent(envsource);
        if (GameData.HasFreeRedPack)
        {
            RedPacketManager.Instance.SendRedFirstOpenEvent(envsource);
        }
    }


    private void SavaRewardClose()
    {
        RedPacketManager.Instance.SendRedSaveSendEvent(MonkeySDK.inst.UserData.curRewardCash / 100f, "SAVE_RED");
        MonkeySDK.inst.PerformReward();
        RedPacketManager.Instance.OnRedPacketRefreshAmount(MonkeySDK.inst.UserData.GetTotalCashStr());
        RedPackageContext3.Push();
        UIPopSelf();
    }

    private void OnOpenClick()
    {
        LogUtil.Log($"OnOpenClick() GameData.HasFreeRedPack = {GameData.HasFreeRedPack}");
        if (GameData.HasFreeRedPack)
        {
            SendQuireReward(true);
            // Cleared only after the query is sent, so SendQuireReward still sees the free state.
            GameData.HasFreeRedPack = false;
            return;
        }

        // The ad path sends the query only if ShowVideo reports that the video started. Otherwise
        // control falls through to the loading tip and a new ad request.
        if (AdTool.inst.IsRewardAvaiable(true))
        {
            if (AdTool.inst.ShowVideo(source, () =>
            {
                Debug.Log("Red OnReward");
                _videoRewarded = true;
                OnRewardSucceed();
            }, () =>
            {
                // The tip appears only if the reward callback has not run.
                if (!_videoRewarded)
                {
                    MonoSingletionBase<TipsManager>.Instance.Add(
                        LocalizationManager.GetText(88005, "视频观看不完整！不能得到红包！"), 2);
                }
            }, null, () => { Debug.Log("Red OnFalid"); }, true))
            {
                SendQuireReward(false);
                return;
            }
        }

        MonoSingletionBase<TipsManager>.Instance.Add(
            LocalizationManager.GetText(88006, "视频加载中，请稍后……"), 2);
        AdTool.inst.RequestReward("ClickOpen");
        AnalyticsTool.inst.EventBuild("rp_not_ready");
    }

    private void OnRewardSucceed()
    {
        bool canOpen = false;
        // canOpen is always false here. The second screen is pushed once a query response has set
        // _waitingForComplete; a video that pays out before the response waits for it, and
        // OnQueryReward comes back here.
        if (_waitingForComplete || canOpen)
        {
            RedPackageContext2.Push();
        }
        else if (_videoRewarded)
        {
            return;
        }

        UIPopSelf();
    }

    private void OnQueryRewardInitial(object obj)
    {
        // Removes itself before delegating, then finishes at once, because the free path has no
        // video callback to do it.
        Message.RemoveListener(OPERATION.QUERY_REWARD, OnQueryRewardInitial);
        OnQueryReward(obj);
        OnRewardSucceed();
    }

    private void OnQueryReward(object obj)
    {
        Message.RemoveListener(OPERATION.QUERY_REWARD, OnQueryReward);
        // A response that is not a BaseResponseInfo closes the screen without moving on to the
        // next one.
        var response = obj as BaseResponseInfo;
        if (response == null)
        {
            UIPopSelf();
            return;
        }

        RedPacketManager.Instance.OnRedPacketDismiss("true|true", true);
        // credit is divided by 100 for the event, so a credit of 150 is reported as 1.5.
        RedPacketManager.Instance.SendRedOpenFinishEvent(response.credit / 100f, envsource, "success");
        _waitingForComplete = true;
        if (_videoRewarded)
        {
            OnRewardSucceed();
        }
    }

    public override void OnEnter(BaseContext context)
    {
        SetActive(true);
        // Marks a pending packet in the user data every time this screen appears.
        MonkeySDK.inst.UserData.hasUnopenReward = true;
        // The screen is kept and shown again for the next packet, which starts unanswered.
        _waitingForComplete = false;
        _videoRewarded = false;
        openRedPackageBtn.interactable = true;
        closeBtn.interactable = true;
        // The title sprite, the localized title, the ad icon and the close controls all follow the
        // free flag. A free packet hides the ad icon and both close controls, so the player can
        // only open it.
        titleImage.sprite = GameData.HasFreeRedPack ? newUserTitle : normalTitle;

        if (null != title)
        {
            title.text = LocalizationManager.GetText(GameData.HasFreeRedPack ? 88048 : 88049, "");
        }

        if (null != adIcon)
        {
            adIcon.gameObject.SetActive(!GameData.HasFreeRedPack);
        }

        base.OnEnter(context);

        if (GameData.HasFreeRedPack)
        {
            closeBtn.gameObject.SetActive(false);
            closeImage.gameObject.SetActive(false);
        }
        else
        {
            closeBtn.gameObject.SetActive(true);
            closeImage.gameObject.SetActive(true);
        }
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("level", Singleton<GameMgr>.Instance.currentLevelIndex);
        AnalyticsTool.inst.EventBuild("rp_open", param);
    }

    protected override void OnEnterAnimateEnd(BaseContext context)
    {
        base.OnEnterAnimateEnd(context);
    }

    protected override void OnExitAnimateEnd(BaseContext context)
    {
        base.OnExitAnimateEnd(context);
        SetActive(false);
    }

    public void OnCloseButtonClick()
    {
        // Dismiss is reported as "true|false" here, against "true|true" after a successful query.
        RedPacketManager.Instance.OnRedPacketDismiss("true|false", true);
        UIPopSelf();
    }
}
