/*
 * A row in the revenge list for someone who robbed this player, showing the amount lost, the name
 * and the time, with a button to fight back. Records already of the fight-back type show a result
 * label instead of the button. Pressing the button starts the battle game with this record if
 * attempts remain.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

public class RevengeItem : MonoBehaviour {

    public Text txtMoney;
    public Text txtName;
    public Text txtTime;
    public Text txtBtnBattle;
    public Button btnBattle;
    private HistoryUserInfo netInfo;

    void Awake() {
        btnBattle.onClick.AddListener(delegate {
            bool hasBattleCnt = MonoBehaviourSingleton<BattleManager>.GetSingleton().HasBattleCnt(true);
            if(hasBattleCnt) {
                BattleGameContext.Push(netInfo);
            }
        });
    }

    public void SetInfo(HistoryUserInfo info) {
        netInfo = info;
        // Negated so the amount reads as a loss; since -50 is below 100, it takes the 0.00 format.
        txtMoney.text = MonkeyTools.GetMoneyString(-info.credit);
        txtName.text = info.name;
        txtTime.text = GameUtil.Time.GetDateTimeByTimeStamp(info.time, true).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
        btnBattle.interactable = info.type != BattleDefine.TYPE_FIGHT_BACK;
        btnBattle.gameObject.SetActive(btnBattle.interactable);
        txtBtnBattle.enabled = !btnBattle.interactable;
        // The label text is set even while the label is hidden; a backResult of 1 reads as taken
        // back, and any other value reads as failed.
        txtBtnBattle.text = info.backResult == 1 ? LocalizationManager.GetText(88029, "已抢回") : LocalizationManager.GetText(88025, "抢夺失败");
    }
}
