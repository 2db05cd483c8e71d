/*
 * Shows the player's own battle history. On entry it asks BattleManager for the non-revenge
 * history and listens once for the BATTLE_HISTORY reply, which fills the list from
 * BattleManager.battleHistorys. Row objects are pooled: new rows are instantiated only when there
 * are more entries than rows, and surplus rows are hidden rather than destroyed.
 */
using System.Collections.Generic;
using UI;
using ThirdInnerSdk;
using UnityEngine;
using UnityEngine.UI;

public class BattleHistoryView : BaseView {

    public Text historyTxt;
    public GameObject prefabListItem;
    public ScrollRect recordList;

    public List<HistoryItem> battleItemList = new List<HistoryItem>();

    protected override void OnInit() {
        base.OnInit ();
    }

    public override void OnEnter(BaseContext context) {
        base.OnEnter (context);
        SetActive (true);
        this.SendHistoryCmd (false);
    }

    private void SendHistoryCmd(bool isRevenge) {
        MonoBehaviourSingleton<BattleManager>.GetSingleton().RequestHistory (isRevenge);
        if (!isRevenge) {
            // OnHistoryInfo removes this listener after the first reply, and OnExit removes it as
            // well in case no reply came while the view was open.
            Message.AddListener (OPERATION.BATTLE_HISTORY, OnHistoryInfo);
        }
    }

    public override void OnExit(BaseContext context) {
        base.OnExit (context);
        SetActive (false);

        Message.RemoveListener (OPERATION.BATTLE_HISTORY, OnHistoryInfo);
    }

    private void OnHistoryInfo(object obj) {
        if (obj != null) {
            this.RefreshHistory ();
        }
        Message.RemoveListener (OPERATION.BATTLE_HISTORY, OnHistoryInfo);
    }

    private void RefreshHistory() {
        HistoryInfos infos = MonoBehaviourSingleton<BattleManager>.GetSingleton().battleHistorys;
        historyTxt.text = string.Format(LocalizationManager.GetText(88023, "抢夺成功总次数: {0}"), infos.totalBattle.ToString());
        List<HistoryItem> itemList = battleItemList;
        ScrollRect list = recordList;
        GameObject prefab = prefabListItem;
        // Example: 5 entries and 3 pooled rows create 2 new rows; 2 entries and 3 rows create
        // none, and the third row is hidden below.
        int addCount = infos.list.Count - itemList.Count;
        if (addCount > 0) {
            for (int i = 0; i < addCount; i ++) {
                GameObject obj = GameObject.Instantiate (prefab, list.content);
                itemList.Add (obj.GetComponent<HistoryItem> ());
            }
        }
        for (int i = 0; i < itemList.Count; i ++) {
            itemList [i].gameObject.SetActive (i < infos.list.Count);
        }
        for (int i = 0; i < infos.list.Count; i ++) {
            HistoryUserInfo info = infos.list [i];
            // After the pool grows above, the pool has at least as many rows as there are entries,
            // so every entry gets a row.
            if (i < itemList.Count) {
                itemList [i].SetInfo (info);
            }
        }
    }
}
