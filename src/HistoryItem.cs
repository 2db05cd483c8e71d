/*
 * A row in the history list showing the amount won with a plus sign, the other player's name, and
 * the timestamp as local 24-hour date and time.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistoryItem : MonoBehaviour {

    public Text txtMoney;
    public Text txtName;
    public Text txtTime;
    private HistoryUserInfo netInfo;

    public void SetInfo(HistoryUserInfo info) {
        netInfo = info;
        txtMoney.text = string.Format("+{0}", MonkeyTools.GetMoneyString(info.credit));
        txtName.text = info.name;
        txtTime.text = GameUtil.Time.GetDateTimeByTimeStamp(info.time, true).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
    }
}
