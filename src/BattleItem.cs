/*
 * A row in the battle list for one opponent. SetInfo shows the amount and name, then shows either
 * a battle button or, once the opponent has been fought, a success or fail label. Pressing the
 * button opens the battle game for this opponent only if BattleManager reports attempts left.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

public class BattleItem : MonoBehaviour {

    public Text txtMoney;
    public Text txtName;
    public Text txtBtnBattle;
    public Button btnBattle;
    private BattleUserInfo netInfo;

    void Awake() {
        btnBattle.onClick.AddListener (delegate {
            bool hasBattleCnt = MonoBehaviourSingleton<BattleManager>.GetSingleton().HasBattleCnt(true);
            if(hasBattleCnt) {
                BattleGameContext.Push(netInfo);
            }
        });
    }

    private void OnBattleStart(object obj) {
        if(obj != null){
            this.SetInfo (netInfo);
        }
    }

    public void SetInfo(BattleUserInfo info) {
        netInfo = info;
        txtMoney.text = MonkeyTools.GetMoneyString(info.total);
        txtName.text = info.name;
        btnBattle.gameObject.SetActive(!info.hasBattle);
        // The button and the label are exclusive, so a fought opponent shows only the result
        // label.
        txtBtnBattle.enabled = info.hasBattle;
        if (info.hasBattle) {
            txtBtnBattle.text = info.result == 1 ? LocalizationManager.GetText(88024, "抢夺成功") : LocalizationManager.GetText(88025, "抢夺失败");
        }
    }
}
