/*
 * Tells the player that a withdrawal is under review. On entry it hides the saved-amount line,
 * shows the balance and fills both hints with the redrawCash threshold. The continue button and
 * the close button both only pop the screen.
 */
using Newtonsoft.Json;
using ThirdInnerSdk;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class RedPackageContext4 : RedBaseContext
{
    public RedPackageContext4() : base(UIType.RedPackageView4)
    {
    }

    public static void Push()
    {
        ContextManager.PushContext(new RedPackageContext4(), true);
        Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_PAUSE);
    }
}

/// <summary>
/// 提现审核中
/// </summary>
public class RedPackageView4 : BaseView
{
    public Button continueBtn;
    public Button closeBtn;
    public Text alreadtTxt;
    public Text balanceTxt;
    public Text hintTxt;
    public Text hintTxt2;

    protected override void OnInit()
    {
        base.OnInit();
        closeBtn.onClick.AddListener(UIPopSelf);
        continueBtn.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        UIPopSelf();
    }

    public override void OnEnter(BaseContext context)
    {
        SetActive(true);
        base.OnEnter(context);
        // This screen reports no new reward, so the saved-amount line is always hidden.
        alreadtTxt.gameObject.SetActive(false);
        balanceTxt.text = MonkeySDK.inst.UserData.GetTotalCashStr();
        string minMoneyStr = MonkeyTools.GetMoneyString(MonkeySDK.inst.UserData.redrawCash, false);
        hintTxt.text = string.Format(LocalizationManager.GetText(88003, "余额满{0}可提现"), minMoneyStr);
        hintTxt2.text = string.Format(LocalizationManager.GetText(88008, "你有一笔{0}提现正在审核处理中，若账号有误请联系：\nsupport@studio.example"), minMoneyStr);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        SetActive(false);
    }
}
