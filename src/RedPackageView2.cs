/*
 * Shows the amount just won and saves it to the balance. On entry it fills in the current reward
 * and the withdrawal threshold and disables the close button. The OK button records the save,
 * calls PerformReward, refreshes the shown total and replaces this screen with the balance screen.
 */
using Newtonsoft.Json;
using ThirdInnerSdk;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class RedPackageContext2 : RedBaseContext
{
    public int money;

    public RedPackageContext2() : base(UIType.RedPackageView2)
    {
    }

    public static void Push()
    {
        ContextManager.PushContext(new RedPackageContext2(), true);
        Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_PAUSE);
    }
}

/// <summary>
/// 第二个红包
/// </summary>
public class RedPackageView2 : BaseView
{
    public Button okBtn;
    public Button closeBtn;
    public Text txt;
    public Text hintTxt;

    private RedPackageContext2 _context;

    protected override void OnInit()
    {
        base.OnInit();
        closeBtn.onClick.AddListener(UIPopSelf);
        okBtn.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        SavaClose();
    }

    private void SavaClose()
    {
        // curRewardCash is in hundredths, so 50 is logged as 0.5. The event is sent before
        // PerformReward is called.
        RedPacketManager.Instance.SendRedSaveSendEvent(MonkeySDK.inst.UserData.curRewardCash / 100f, "SAVE_RED");
        MonkeySDK.inst.PerformReward();
        RedPacketManager.Instance.OnRedPacketRefreshAmount(MonkeySDK.inst.UserData.GetTotalCashStr());
        AnalyticsTool.inst.EventBuild("rp_save");
        RedPackageContext3.Push();
        UIPopSelf();
    }

    private void OnPerformReward(object obj)
    {
        if (obj == null)
        {
            closeBtn.interactable = true;
        }
        else
        {
            RedPacketManager.Instance.OnRedPacketRefreshAmount(MonkeySDK.inst.UserData.GetTotalCashStr());
            RedPackageContext3.Push();
            UIPopSelf();
        }

        Message.RemoveListener(OPERATION.PERFORM_REWARD, OnPerformReward);
    }

    public override void OnEnter(BaseContext context)
    {
        SetActive(true);
        base.OnEnter(context);
        // Close starts disabled, which leaves OK as the way forward.
        closeBtn.interactable = false;
        // The hint shows redrawCash, the same threshold the balance screen uses to decide whether
        // a withdrawal is allowed.
        string minMoneyStr = MonkeyTools.GetMoneyString(MonkeySDK.inst.UserData.redrawCash, false);
        hintTxt.text = string.Format(LocalizationManager.GetText(88003, "余额满{0}可提现"), minMoneyStr);
        txt.text = MonkeySDK.inst.UserData.GetCurRewardStr();
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        SetActive(false);
    }
}
