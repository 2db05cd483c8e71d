/*
 * Fills one withdrawal-history row with an order number and a formatted date from the entry. The
 * value shown is the user's redrawCash from SDK data, not a field of the entry.
 */
using ThirdInnerSdk;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class RedPackageHistoryItem : MonoBehaviour
{
    public Text orderTxt;
    public Text dateTxt;
    public Text valueTxt;

    public void SetInfo(RedrawHistoryData data)
    {
        orderTxt.text = string.Format(LocalizationManager.GetText(88017,"订单号：{0}"), data.redrawM);
        dateTxt.text = string.Format(LocalizationManager.GetText(88018, "日期：{0}"), GameUtil.Time.GetDateTimeByTimeStamp(data.bonusT, true).ToString("yyyy/MM/dd HH:mm:ss"));
        valueTxt.text = MonkeyTools.GetMoneyString(MonkeySDK.inst.UserData.redrawCash, false);

    }
}
