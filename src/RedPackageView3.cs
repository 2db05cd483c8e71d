/*
 * Shows the saved balance after a packet and sends the player to withdrawal, to the history list
 * or back to the game. The withdrawal threshold is read from UserData.redrawCash on each entry,
 * and the withdraw button is tinted noColor while the balance is below it. A withdraw click at or
 * above the threshold opens the review screen while a withdrawal is under review
 * (STATUS_RED_REACH_ING or STATUS_RED_REACH_ING_AGAIN), and the account form otherwise. Below the
 * threshold a dialog states the amount needed. Leaving this screen clears the current reward and
 * resumes the gameplay that the earlier screens paused.
 */
using Newtonsoft.Json;
using ThirdInnerSdk;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class RedPackageContext3 : RedBaseContext
{
    public RedPackageContext3() : base(UIType.RedPackageView3)
    {
    }

    public static void Push()
    {
        ContextManager.PushContext(new RedPackageContext3(), true);
        Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_PAUSE);
    }
}

/// <summary>
/// 第三个红包
/// </summary>
public class RedPackageView3 : BaseView
{
    public Button continueBtn;
    public Button withdrawBtn;
    public Button closeBtn;
    public Button historyBtn;
    public Text alreadtTxt;
    public Text balanceTxt;
    public Text drawingHint;
    private bool isShowDrawing = false;
    /// <summary>
    /// Threshold in hundredths. The starting value of 100 is replaced from redrawCash on every
    /// OnEnter.
    /// </summary>
    private int MAX_MONEY = 100;
    private RedPackageContext3 _context;
    /// <summary>
    /// Cached together with its starting color in OnInit, so OnEnter can switch between the two
    /// tints.
    /// </summary>
    private Image withdrawImg;
    public Color noColor;
    private Color defaultColor;

    protected override void OnInit()
    {
        base.OnInit();
        withdrawBtn.onClick.AddListener(OnWithdrawClick);
        // Close and continue behave the same: both pop the screen and report the ads event.
        closeBtn.onClick.AddListener(onContinueClick);
        continueBtn.onClick.AddListener(onContinueClick);
        if (historyBtn)
        {
            historyBtn.onClick.AddListener(OnHistoryClick);
        }

        withdrawImg = withdrawBtn.GetComponent<Image>();
        defaultColor = withdrawImg.color;
    }

    private void onContinueClick()
    {
        UIPopSelf();
        ZenrivexAdsEvents.CheckAdsEvents(ZenrivexGameState.UserCloseRedPacketAfterRewarded);
    }

    private void OnHistoryClick()
    {
        // The history listener removes itself on the first response. A null response opens
        // nothing.
        MonkeySDK.inst.RedrawHistory();
        Message.AddListener(OPERATION.REDRAW_HISTORY, OnRedrawHistory);
    }

    private void OnRedrawHistory(object obj)
    {
        if (obj != null)
        {
            RedPackageHistoryContext.Push(obj as RedrawHistoryData[]);
        }

        Message.RemoveListener(OPERATION.REDRAW_HISTORY, OnRedrawHistory);
    }


    private void OnWithdrawClick()
    {
        if (MonkeySDK.inst.UserData.totalCash >= MAX_MONEY)
        {
            UIPopSelf();
            if (MonkeySDK.inst.UserData.status == BaseConfig.STATUS_RED_REACH_ING ||
                MonkeySDK.inst.UserData.status == BaseConfig.STATUS_RED_REACH_ING_AGAIN)
            {
                RedPackageContext4.Push();
            }
            else
            {
                RedPackageContext5.Push();
            }
        }
        else
        {
            string moneyStr = string.Format(LocalizationManager.GetText(88001, "红包余额达到{0:0.00}元方可提现"),
                MAX_MONEY / 100f);
            DialogContext.PushDialog("", moneyStr, null, null, UIType.RedPackageDialog);
        }
    }

    public override void OnEnter(BaseContext context)
    {
        SetActive(true);
        base.OnEnter(context);
        _context = context as RedPackageContext3;
        isShowDrawing = false;

        MAX_MONEY = MonkeySDK.inst.UserData.redrawCash;
        RefreshDrawing();
        drawingHint.text = string.Format(LocalizationManager.GetText(88003, "余额满{0}可提现"),
            MonkeyTools.GetMoneyString(MAX_MONEY, true));
        alreadtTxt.text = string.Format(LocalizationManager.GetText(88004, "{0}已存入"),
            MonkeySDK.inst.UserData.GetCurRewardStr());
        // The saved-amount line is hidden when nothing was won this round, for example after
        // OnExit has set curRewardCash to zero.
        alreadtTxt.gameObject.SetActive(MonkeySDK.inst.UserData.curRewardCash > 0);
        balanceTxt.text = MonkeySDK.inst.UserData.GetTotalCashStr();
        if (historyBtn)
        {
            // History is offered only for the STATUS_RED_REACH_FINISH and
            // STATUS_RED_REACH_ING_AGAIN statuses.
            historyBtn.gameObject.SetActive(
                MonkeySDK.inst.UserData.status == BaseConfig.STATUS_RED_REACH_FINISH ||
                MonkeySDK.inst.UserData.status == BaseConfig.STATUS_RED_REACH_ING_AGAIN);
        }
        // The tint is only a hint. The button stays clickable, and OnWithdrawClick checks the
        // balance again.
        withdrawImg.color = MonkeySDK.inst.UserData.totalCash >= MAX_MONEY
            ? defaultColor
            : noColor;
    }

    public void RefreshDrawing()
    {
    }

    public override void OnExit(BaseContext context)
    {
        // Set to zero so that a later visit without a new packet hides the saved-amount line.
        MonkeySDK.inst.UserData.curRewardCash = 0;
        Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_RESUME);
        base.OnExit(context);
        AnalyticsTool.inst.EventBuild("rp_close");
        SetActive(false);
    }
}
