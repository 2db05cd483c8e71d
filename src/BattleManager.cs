/*
 * Coordinates the battle feature as a singleton. Init registers handlers for server responses and
 * for the day-change message, then loads the saved BattleInfo. Update detects a new day and sends
 * heartbeats at a randomized interval. Request methods post to the server through MonkeySDK, and
 * the replies come back through the registered handlers. Battle and revenge requests change local
 * cash at once, use up one battle, and persist UserData.
 */
using System;
using System.Linq;
using ThirdInnerSdk;
using UI;
using UnityEngine;

public class BattleManager : MonoBehaviourSingleton<BattleManager>
{
    /// <summary>
    /// Interval in seconds; it starts at 600 and is replaced by a random value after each heartbeat
    /// is sent.
    /// </summary>
    public int heartTimeDt = 10 * 60;
    private BattleInfo _userData;

    public BattleInfo UserData
    {
        get
        {
            // Created lazily so callers never receive null, for example when ReadData found
            // nothing saved.
            if (_userData == null)
            {
                _userData = new BattleInfo();
            }
            return _userData;
        }
        set { _userData = value; }
    }

    public void Init()
    {
        Message.AddListener(OPERATION.REVENGE_INFOS, onRevengeInfo);
        Message.AddListener(OPERATION.BATTLE_HISTORY, onBattleHistory);
        Message.AddListener(OPERATION.BATTLE_INFOS, onBattleInfos);
        Message.AddListener(OPERATION.BATTLE_START, onBattleStart);
        Message.AddListener(OPERATION.BATTLE_HEART, onBattleHeart);

        Message.AddListener(MsgType.TOMORROW_COMMING, onTomorrowComming);

        // May assign null; the UserData getter covers that case.
        _userData = BattleInfo.ReadData();
    }

    private bool startHeartTimeCount = false;
    /// <summary>
    /// Measured in realtimeSinceStartup seconds.
    /// </summary>
    private float lastHeartSendTime = 0;

    public void StartHeart()
    {
        startHeartTimeCount = true;
        // Sends one heartbeat now; Update sends the later ones.
        SendHeartMsg();
    }

    void OnDestroy()
    {
        UserData.SaveData();
    }

    private void Update()
    {
        //在线状态下等待24:00。顺便存一下时间
        if (UserData.lastSaveTime > 0 && !TimeTool.IsSameDay(System.DateTime.Now, GameUtil.Time.GetDateTimeByTimeStamp(UserData.lastSaveTime, false)))
        {
            // SaveData moves lastSaveTime to now, so the condition is false on the next frames and
            // TOMORROW_COMMING is sent only once per day change.
            UserData.SaveData();
            Message.Send(MsgType.TOMORROW_COMMING);
        }
        // Example: last send at 100 s with heartTimeDt 600 sends again once realtime reaches 700.
        if (startHeartTimeCount && UnityEngine.Time.realtimeSinceStartup - lastHeartSendTime >= heartTimeDt)
        {
            SendHeartMsg();
        }
    }

    private void onBattleHeart(object obj)
    {
        if (obj != null)
        {
            BattleHeart info = obj as BattleHeart;
            // Only STATUS_DELETED is handled: the lost credit is subtracted from cash and a notice
            // dialog is shown.
            if (info.status == BattleDefine.STATUS_DELETED)
            {
                if (info.credit != 0)
                    ChangeUserCredit(-info.credit);
                NotifyBattle(info);
            }
        }
    }

    private void NotifyBattle(BattleHeart msg)
    {
        SendOpenBattleNotify();
        string content = string.Format(LocalizationManager.GetText(88019, "您在世界抢夺中被<r>{0}抢走了{1}"), msg.name, MonkeyTools.GetMoneyString(msg.credit, true));
        DialogContext.PushDialog(LocalizationManager.GetText(88020, "通知"), content, () =>
        {
            // Confirming the dialog opens the battle main screen.
            BattleMainContext.Push(0);
        }, null, UIType.BattleNotifyView);
    }

    private void onTomorrowComming(object obj)
    {
        // Daily reset of the counters, triggered by Update's day-change message.
        UserData.ResetData(true);
    }

    private void onBattleStart(object obj)
    {

    }

    private void onBattleInfos(object obj)
    {
        if (obj == null)
            return;
        // The as cast yields null for other payload types, which are then ignored.
        BattleInfos info = obj as BattleInfos;
        if (info != null)
        {
            UserData.SetInfo(info);
        }
    }

    public HistoryInfos battleHistorys;

    private void onBattleHistory(object obj)
    {
        if (obj != null)
        {
            battleHistorys = obj as HistoryInfos;
            // Sorted ascending by time.
            battleHistorys.list = battleHistorys.list.OrderBy(c => c.time).ToList();
        }
    }

    public HistoryInfos revengeHistorys;

    private void onRevengeInfo(object obj)
    {
        if (obj != null)
        {
            revengeHistorys = obj as HistoryInfos;
            if (revengeHistorys.list.Count > 1)
            {
                // Sorted only when there is more than one entry.
                revengeHistorys.list = revengeHistorys.list.OrderBy(c => c.time).ToList();
            }
        }
    }

    private BattleInfos _battleInfos;

    public BattleInfos battleInfos
    {
        get { return _battleInfos; }
        set { _battleInfos = value; }
    }

    private void SetNextHeartTime()
    {
        BattleConfig config = BattleConfig.inst;
        // The random interval between the config bounds becomes the wait Update uses before the
        // next heartbeat.
        heartTimeDt = UnityEngine.Random.Range(config.HEART_DT_MIN, config.HEART_DT_MAX);
    }

    public void SendHeartMsg()
    {
        // Without a token, lastHeartSendTime is not updated, so Update calls this again every
        // frame until a token exists.
        if (string.IsNullOrEmpty(UserSetting.Token))
            return;
        lastHeartSendTime = UnityEngine.Time.realtimeSinceStartup;
        MonkeySDK.inst.SendHttpPost<BasePostInfo>(OPERATION.BATTLE_HEART, CreateBasePost());
        SetNextHeartTime();
    }

    public BasePostInfo CreateBasePost()
    {
        // Version digits with the dots removed, e.g. "1.2.3" becomes 123; Convert throws if the
        // result is not numeric.
        return new BasePostInfo { version = Convert.ToInt32(Application.version.Replace(".", "")) };
    }

    public void RequestBattleInfos()
    {
        MonkeySDK.inst.SendHttpPost<BasePostInfo>(OPERATION.BATTLE_INFOS, CreateBasePost());
    }

    public void ChangeUserCredit(int credit)
    {
        // Takes a signed delta; a negative value lowers cash.
        UpdateUserCredit(MonkeySDK.inst.UserData.totalCash + credit);
    }

    public void UpdateUserCredit(int credit)
    {
        MonkeySDK.inst.UserData.totalCash = credit;
        // Pushes the new cash string to the red packet display.
        MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketRefreshAmount(MonkeySDK.inst.UserData.GetTotalCashStr());
    }

    public bool HasBattleCnt(bool hasTips)
    {
        // Only the remaining count is checked; with hasTips set, a tip is shown when it is used
        // up.
        if (UserData.leftBattleCnt > 0)
            return true;
        if (hasTips)
        {
            ContextManager.PushTip(LocalizationManager.GetText(88021, "抢夺次数已用尽"));
        }
        return false;
    }

    public void ReduceBattleCnt()
    {
        UserData.leftBattleCnt--;
        UserData.SaveData();
        UserData.NotifyUI();
    }

    //当玩家选择是否抢劫对方的时候，抢多抢少是预先知道的
    public void RequestBattlePlayer(BattleUserInfo oppoInfo)
    {
        // Marked as fought whatever the result.
        oppoInfo.hasBattle = true;
        //发送BATTLE_START
        if (oppoInfo.result == 1)
        {
            // Only a win (result 1) adds credit locally before posting. Other results post nothing
            // but still use up a battle.
            ChangeUserCredit(oppoInfo.credit);
            PostBattleStart data = new PostBattleStart();
            data.type = BattleDefine.TYPE_FIGHT;
            // Needs lastNetInfo from an earlier SetInfo.
            data.sig = UserData.lastNetInfo.sig;
            data.credit = oppoInfo.credit;
            data.name = oppoInfo.name;
            data.version = Convert.ToInt32(Application.version.Replace(".", ""));
            MonkeySDK.inst.SendHttpPost<PostBattleStart>(OPERATION.BATTLE_START, data);
        }
        ReduceBattleCnt();
    }

    public void RequestRevengePlayer(HistoryUserInfo oppoInfo)
    {
        //发送BATTLE_START
        if (oppoInfo.backResult == 1)
        {
            ChangeUserCredit(oppoInfo.backCredit);
        }
        // Marks the history entry as a fight back.
        oppoInfo.type = BattleDefine.TYPE_FIGHT_BACK;
        PostBattleStart data = new PostBattleStart();
        data.type = BattleDefine.TYPE_FIGHT_BACK;
        data.sig = UserData.lastNetInfo.sig;
        // Unlike RequestBattlePlayer, this always posts; credit is 0 when the revenge is not won.
        data.credit = oppoInfo.backResult == 1 ? oppoInfo.backCredit : 0;
        data.name = oppoInfo.name;
        data.version = Convert.ToInt32(Application.version.Replace(".", ""));
        MonkeySDK.inst.SendHttpPost<PostBattleStart>(OPERATION.BATTLE_START, data);

        ReduceBattleCnt();
    }

    public void RequestNewGroup()
    {
        // Cleared so the response stored by SetInfo is taken whole, including the new opponent
        // list.
        UserData.lastNetInfo = null;
        RequestBattleInfos();
    }

    public void RequestHistory(bool isRevenge)
    {
        PostBattleHistory postInfo = new PostBattleHistory();
        postInfo.version = Convert.ToInt32(Application.version.Replace(".", ""));
        // 1 requests revenge history, 0 normal history; the reply goes to the matching handler.
        postInfo.type = isRevenge ? 1 : 0;
        OPERATION op = isRevenge ? OPERATION.REVENGE_INFOS : OPERATION.BATTLE_HISTORY;
        MonkeySDK.inst.SendHttpPost<PostBattleHistory>(op, postInfo);
    }

    public string GetAddCntLeftTime()
    {
        // Remaining cooldown in milliseconds. Example: lastAddCntTime 1,000,000, changeGroupTimeDt
        // 60,000, now 1,030,000 gives dt 30,000.
        long dt = UserData.lastAddCntTime + BattleConfig.inst.changeGroupTimeDt - GameUtil.Time.GetMillisecondsByUtcNow();
        if (dt > 0)
        {
            var date = GameUtil.Time.GetDateTimeByTimeStamp(dt, true);
            return date.ToString("mm:ss");
        }
        // Empty means the cooldown is over; CanAddCnt depends on this.
        return string.Empty;
    }

    public void AddBattleCnt()
    {
        if (UserData.leftAddCnt > 0)
        {
            // Each add uses one extra charge, grants one battle and restarts the cooldown.
            UserData.leftAddCnt--;
            UserData.leftBattleCnt += 1;
            UserData.lastAddCntTime = GameUtil.Time.GetMillisecondsByUtcNow();
            UserData.SaveData();
            UserData.NotifyUI();
        }
    }

    public bool CanAddCnt()
    {
        return string.Empty.Equals(GetAddCntLeftTime());
    }

    /**
     * 打开主页面
     */

    public void SendOpenBattleMain()
    {
        AnalyticsTool.inst.EventBuild("OPEN_BATTLE_MAIN");
    }

    /**
     * 玩家打开游戏页面，表示游戏真正成功发起去了
     */

    public void SendOpenBattleGame()
    {
        AnalyticsTool.inst.EventBuild("OPEN_BATTLE_GAME");
    }

    /**
     * 打开被通知的提示面板
     */

    public void SendOpenBattleNotify()
    {
        AnalyticsTool.inst.EventBuild("OPEN_BATTLE_NOTIFY");
    }

    /**
     * 领取完奖励后调用
     */

    public void SendBattleStatus(bool isRevenge, int status)
    {
        // Key is BATTLE_ plus REVENGE_ or NORMAL_ plus START (-1), LOSS (0) or WIN (1); any other
        // status leaves the suffix off.
        string key = "BATTLE_";
        key += isRevenge ? "REVENGE_" : "NORMAL_";
        if (status == -1)
            key += "START";
        if (status == 0)
            key += "LOSS";
        if (status == 1)
            key += "WIN";

        AnalyticsTool.inst.EventBuild(key);
    }
}
