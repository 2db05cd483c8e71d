/*
 * Collects a payment account, a contact and a name for a payout, and submits them through
 * MonkeySDK.PerformRedraw. On entry each field is filled from UserData, and any field that already
 * has a saved value is locked. On submit the code checks that account and name are filled in. It
 * asks for confirmation when no account or no name is saved yet, then sends the request.
 */
using Newtonsoft.Json;
using ThirdInnerSdk;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class RedPackageContext5 : RedBaseContext
{
    public RedPackageContext5() : base(UIType.RedPackageView5)
    {
    }

    public static void Push()
    {
        ContextManager.PushContext(new RedPackageContext5(), true);
        Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_PAUSE);
    }
}

/// <summary>
/// 红包提现信息
/// </summary>
public class RedPackageView5 : BaseView
{
    public Button continueBtn;
    public Button closeBtn;
    public InputField zfbIF;
    public InputField contactIF;
    public InputField nameIF;
    public Text hintTxt;

    protected override void OnInit()
    {
        base.OnInit();
        closeBtn.onClick.AddListener(UIPopSelf);
        continueBtn.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        // Checks run in order, account first and then name. The contact field may be left empty.
        if (string.IsNullOrEmpty(zfbIF.text))
        {
            ContextManager.PushTip(LocalizationManager.GetText(88010, "请输入支付宝账号"));
            return;
        }

        if (string.IsNullOrEmpty(nameIF.text))
        {
            ContextManager.PushTip(LocalizationManager.GetText(88009, "请输入姓名"));
            return;
        }

        // When both saved values are missing, only the account confirmation is shown. Confirming
        // it sends the request without asking about the name.
        if (string.IsNullOrEmpty(MonkeySDK.inst.UserData.alipay))
        {
            DialogContext.PushDialog(LocalizationManager.GetText(88011, "提示"),
                LocalizationManager.GetText(88012, "一台手机只可绑定一个支付宝账号，绑定之后不可更改，请确认是否正确。"),
                () => { SendRedrawMsg(); }, null, UIType.RedCommonDialog);
            return;
        }

        if (string.IsNullOrEmpty(MonkeySDK.inst.UserData.name))
        {
            DialogContext.PushDialog(LocalizationManager.GetText(88011, "提示"),
                LocalizationManager.GetText(88013, "提现账号姓名绑定后不可更改，请确认是否正确。"),
                () => { SendRedrawMsg(); }, null, UIType.RedCommonDialog);
            return;
        }

        SendRedrawMsg();
    }

    private void SendRedrawMsg()
    {
        UIPopSelf();
        string zhifubao = zfbIF.text;
        string name = nameIF.text;
        string email = contactIF.text;
        MonkeySDK.inst.PerformRedraw(zhifubao, email, name);
        // The success tip appears right after the call, without waiting for a reply.
        ContextManager.PushTip(LocalizationManager.GetText(88014, "提现成功,正在审核中"));
    }

    public void SetInputText(InputField inputField, string text)
    {
        // A non-empty saved value locks the field. A null or empty value leaves it editable.
        inputField.interactable = string.IsNullOrEmpty(text);
        inputField.text = text;
    }

    public override void OnEnter(BaseContext context)
    {
        SetActive(true);
        base.OnEnter(context);
        SetInputText(zfbIF, MonkeySDK.inst.UserData.alipay);
        SetInputText(contactIF, MonkeySDK.inst.UserData.phoneNumber);
        SetInputText(nameIF, MonkeySDK.inst.UserData.name);
        // The amount shown is redrawCash, the threshold, not totalCash.
        hintTxt.text = string.Format(LocalizationManager.GetText(88015, "恭喜提现{0}"), MonkeyTools.GetMoneyString(MonkeySDK.inst.UserData.redrawCash, false));
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        SetActive(false);
    }
}
