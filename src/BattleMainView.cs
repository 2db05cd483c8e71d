/*
 * Main battle screen with two tabs: a list of opponents to rob, and a revenge list of players who
 * robbed this one. Data comes from BattleManager. Each request is paired with a listener that
 * removes itself after one reply, and the matching Refresh method then rebuilds a pooled list of
 * rows from BattleManager state. The context's page picks the first tab, and the toggles switch
 * tabs and fetch again afterwards. Rewarded ads gate the change-group and add-attempts buttons,
 * and Update polls BattleManager each frame to show whether attempts can be added or how long
 * remains until they can.
 */
using System.Collections.Generic;
using UI;
using ThirdInnerSdk;
using UnityEngine;
using UnityEngine.UI;
using System;

public class BattleMainView : BaseView {

    public GameObject prefabListItem;
    public GameObject prefabRecordListItem;
    public GameObject battleGroup;
    public GameObject historyGroup;
    public GameObject btnAddCntTitle;
    public Button btnChange;
    public Button btnAddCnt;
    public Button btnHistory;
    public Toggle tgBattle;
    public Toggle tgRevenge;
    public ScrollRect battleList;
    public ScrollRect recordList;
    public Text battleCnt;
    public Text historyTxt;
    public Text addTimeTxt;
    /// <summary>
    /// Set true at the end of OnEnter and false in OnExit; the toggle handlers fetch only while it
    /// is true.
    /// </summary>
    public bool isShowed = false;

    public List<BattleItem> battleItemList = new List<BattleItem>();
    public List<RevengeItem> revengeItemList = new List<RevengeItem>();

    /// <summary>
    /// Page 0 shows the battle tab and page 1 the revenge tab; any other value hides both.
    /// </summary>
    public void RefreshListUI(int page) {
        this.battleGroup.SetActive (page == 0);
        this.battleList.gameObject.SetActive (page == 0);
        this.historyGroup.SetActive (page == 1);
        this.recordList.gameObject.SetActive (page == 1);
    }

    protected override void OnInit() {
        base.OnInit ();
        tgBattle.onValueChanged.AddListener (delegate(bool value) {
            // Fetches only when switching into a tab that is hidden after OnEnter has finished.
            // Setting isOn inside OnEnter therefore sends no second request, because isShowed is
            // still false there and RefreshListUI has already activated the group.
            if(value && !battleGroup.activeSelf && isShowed) {
                this.SendRefreshCmd(false);
            }
            this.battleGroup.SetActive(value);
            this.battleList.gameObject.SetActive(value);
        });
        tgRevenge.onValueChanged.AddListener (delegate(bool value) {
            if (value && !historyGroup.activeSelf && isShowed) {
                this.SendHistoryCmd (true);
            }
            this.historyGroup.SetActive (value);
            this.recordList.gameObject.SetActive (value);
        });
        // When a rewarded video is ready, finishing it asks for a new group of opponents.
        // Otherwise this press only calls RequestReward for the same placement, and the player has
        // to press again.
        btnChange.onClick.AddListener(delegate {
            if(AdTool.inst.IsRewardAvaiable(true)){
                AdTool.inst.ShowVideo("BattleAdd", delegate {
                    this.SendRefreshCmd(true);
                });
            }else{
                AdTool.inst.RequestReward("BattleAdd");
            }
        });
        btnAddCnt.onClick.AddListener (delegate {
            // Checked before any ad, so no video plays when no adds are left.
            if (MonoBehaviourSingleton<BattleManager>.GetSingleton().UserData.leftAddCnt <= 0) {
                ContextManager.PushTip(LocalizationManager.GetText(88026, "已无可增加次数"));
                return;
            }
            if(AdTool.inst.IsRewardAvaiable(true)){
                AdTool.inst.ShowVideo("BattleAdd", delegate {
                    MonoBehaviourSingleton<BattleManager>.GetSingleton().AddBattleCnt();
                });
            }else{
                AdTool.inst.RequestReward("BattleAdd");
            }
        });
        btnHistory.onClick.AddListener(delegate {
            BattleHistoryContext.Push();
        });

        // These two stay registered across enter and exit, unlike the per-request listeners, which
        // remove themselves.
        Message.AddListener (MsgType.BATTLE_REFRESH_UI, onRefreshUI);
        Message.AddListener (MsgType.TOMORROW_COMMING, onTomorrowComming);
    }

    /// <summary>
    /// On a new day, a fresh group of opponents is requested, the same as the change button does.
    /// </summary>
    private void onTomorrowComming(object obj) {
        SendRefreshCmd (true);
    }

    /// <summary>
    /// Redraws the counts and both lists from the current BattleManager state without sending a
    /// request.
    /// </summary>
    private void onRefreshUI(object obj) {
        RefreshInfo ();
        RefreshUI ();
        RefreshHistory ();
    }

    private void RefreshInfo() {
        BattleInfo info = MonoBehaviourSingleton<BattleManager>.GetSingleton().UserData;
        battleCnt.text = string.Format(LocalizationManager.GetText(88028, "今日剩余抢夺次数:{0}"), info.leftBattleCnt.ToString());
        // Both tabs show the same remaining-attempts text.
        historyTxt.text = battleCnt.text;
    }

    public override void OnEnter(BaseContext context) {
        base.OnEnter (context);
        SetActive (true);
        // The context must be a BattleMainContext; the page it carries drives both the visible tab
        // and the toggle states below.
        int toggleType = (context as BattleMainContext).page;
        RefreshListUI (toggleType);
        // Only the visible tab is fetched; the other tab fetches when its toggle is switched on.
        if(toggleType == 0) {
            this.SendRefreshCmd (false);
        } else if (toggleType == 1) {
            this.SendHistoryCmd (true);
        }
        tgBattle.isOn = toggleType == 0;
        tgRevenge.isOn = toggleType == 1;
        isShowed = true;
        MonoBehaviourSingleton<BattleManager>.GetSingleton().SendOpenBattleMain();
    }

    /// <summary>
    /// A listener is registered only for revenge requests; the battle list uses SendRefreshCmd
    /// instead.
    /// </summary>
    private void SendHistoryCmd(bool isRevenge) {
        MonoBehaviourSingleton<BattleManager>.GetSingleton().RequestHistory (isRevenge);
        if (isRevenge) {
            Message.AddListener (OPERATION.REVENGE_INFOS, OnRevengeInfo);
        }
    }

    public override void OnExit(BaseContext context) {
        base.OnExit (context);
        SetActive (false);

        // Drops any listener whose reply never came, so a late reply does not redraw a hidden
        // view.
        Message.RemoveListener(OPERATION.REVENGE_INFOS, OnRevengeInfo);
        Message.RemoveListener (OPERATION.BATTLE_INFOS, OnBattleInfo);
        isShowed = false;

        Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_RESUME);
    }

    private void OnRevengeInfo(object obj) {
        if (obj != null) {
            this.RefreshHistory ();
        }
        Message.RemoveListener (OPERATION.REVENGE_INFOS, OnRevengeInfo);
    }

    /// <summary>
    /// Polls every frame because the remaining time changes while the screen is open.
    /// </summary>
    void Update() {
        this.RefreshAddCnt();
    }

    public void RefreshAddCnt() {
        bool canAdd = MonoBehaviourSingleton<BattleManager>.GetSingleton().CanAddCnt ();
        btnAddCnt.interactable = canAdd;
        btnAddCntTitle.gameObject.SetActive (canAdd);
        addTimeTxt.gameObject.SetActive (!canAdd);
        addTimeTxt.text = MonoBehaviourSingleton<BattleManager>.GetSingleton().GetAddCntLeftTime ();
    }

    private void SendRefreshCmd(bool isChange) {
        // OnBattleInfo removes this listener after the first reply, whichever of the two requests
        // was sent.
        Message.AddListener (OPERATION.BATTLE_INFOS, OnBattleInfo);
        // isChange asks for a new group of opponents; otherwise the current group is fetched
        // again.
        if (isChange) {
            MonoBehaviourSingleton<BattleManager>.GetSingleton().RequestNewGroup ();
        } else {
            MonoBehaviourSingleton<BattleManager>.GetSingleton().RequestBattleInfos ();
        }
    }

    private void OnBattleInfo(object obj) {
        if (obj != null) {
            this.RefreshUI ();
        }
        Message.RemoveListener (OPERATION.BATTLE_INFOS, OnBattleInfo);
    }

    private void RefreshHistory() {
        // There is nothing to show until a revenge reply has filled revengeHistorys.
        if (MonoBehaviourSingleton<BattleManager>.GetSingleton().revengeHistorys == null) {
            return;
        }
        RefreshInfo ();
        HistoryInfos info = MonoBehaviourSingleton<BattleManager>.GetSingleton().revengeHistorys;
        historyTxt.text = battleCnt.text;
        List<RevengeItem> itemList = revengeItemList;
        ScrollRect list = recordList;
        GameObject prefab = prefabRecordListItem;
        // Example: 4 records and 6 pooled rows create no rows, rows 4 and 5 are hidden, and rows 0
        // to 3 are filled.
        int addCount = info.list.Count - itemList.Count;
        if (addCount > 0) {
            for (int i = 0; i < addCount; i ++) {
                GameObject obj = GameObject.Instantiate (prefab, list.content);
                itemList.Add (obj.GetComponent<RevengeItem> ());
            }
        }
        for (int i = 0; i < itemList.Count; i ++) {
            itemList [i].gameObject.SetActive (i < info.list.Count);
        }
        for (int i = 0; i < info.list.Count; i ++) {
            HistoryUserInfo userInfo = info.list [i];
            if (i < itemList.Count) {
                itemList [i].SetInfo (userInfo);
            }
        }
    }

    private void RefreshUI() {
        BattleInfo info = MonoBehaviourSingleton<BattleManager>.GetSingleton().UserData;
        // No group has been fetched yet, so the list is left as it is.
        if (info.lastNetInfo == null) {
            return;
        }
        battleCnt.text = string.Format(LocalizationManager.GetText(88028, "今日剩余抢夺次数:{0}"), info.leftBattleCnt.ToString());
        // Same pooling as the revenge list: for example, 3 opponents and 0 rows instantiate 3
        // BattleItem rows on the first reply and reuse them afterwards.
        int addCount = info.lastNetInfo.list.Count - battleItemList.Count;
        if (addCount > 0) {
            for (int i = 0; i < addCount; i ++) {
                GameObject obj = GameObject.Instantiate (prefabListItem, battleList.content);
                battleItemList.Add (obj.GetComponent<BattleItem> ());
            }
        }
        for (int i = 0; i < battleItemList.Count; i ++) {
            battleItemList [i].gameObject.SetActive (i < info.lastNetInfo.list.Count);
        }
        for (int i = 0; i < info.lastNetInfo.list.Count; i ++) {
            BattleUserInfo userInfo = info.lastNetInfo.list [i];
            if (i < battleItemList.Count) {
                battleItemList [i].SetInfo (userInfo);
            }
        }
    }
}
