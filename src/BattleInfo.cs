/*
 * Keeps the player's daily battle counters and the last server battle data, and persists them to
 * PlayerPrefs as JSON. ReadData restores the saved counters and resets them when they were saved
 * on an earlier day. SetInfo merges each server response and fills any counter still at -1. The
 * remaining types are plain message shapes and constants.
 */
using System;
using System.Collections.Generic;
using ThirdInnerSdk;
using UnityEngine;

public class BattleInfo
{
    /// <summary>
    /// -1 marks "not yet set"; the first SetInfo replaces it with MaxBattleCnt, and later responses
    /// leave it unchanged.
    /// </summary>
    public int leftBattleCnt = -1;
    public int leftAddCnt = -1;
    public BattleInfos lastNetInfo;
    public long lastAddCntTime;
    public int MaxBattleCnt;
    public int MaxAddCnt;
    /// <summary>
    /// Stays -1 until the first SaveData; ReadData and BattleManager.Update skip the day-change
    /// check while it is not positive.
    /// </summary>
    public long lastSaveTime = -1;

    public void SaveData()
    {
        // Stamped before serializing so the stored JSON carries the time of this save, which
        // ReadData compares with today.
        lastSaveTime = GameUtil.Time.GetTimeStampByDateTime(System.DateTime.Now);
        PlayerPrefs.SetString("KEY_MONKEYBATTLEINFO", LitJson.JsonMapper.ToJson(this));
        PlayerPrefs.Save();
    }

    public static BattleInfo ReadData()
    {
        // No saved data returns null; BattleManager.UserData then creates an empty instance.
        string dataJson = PlayerPrefs.GetString("KEY_MONKEYBATTLEINFO", "");
        if (!string.IsNullOrEmpty(dataJson))
        {
            BattleInfo info = LitJson.JsonMapper.ToObject<BattleInfo>(dataJson);
            //离开游戏的时候，如果是第二天，需要重置数据
            if (info.lastSaveTime > 0
                && !TimeTool.IsSameDay(System.DateTime.Now, GameUtil.Time.GetDateTimeByTimeStamp(info.lastSaveTime, false)))
            {
                // Resets to the Max values stored in the saved data, not to fresh server values.
                info.ResetData(false);
            }
            return info;
        }
        return null;
    }

    internal void SetInfo(BattleInfos info)
    {
        // The first response is kept whole. After that only sig is copied in, so id and list stay
        // from the first response until lastNetInfo is cleared.
        if (this.lastNetInfo == null)
            this.lastNetInfo = info;
        else
        {
            this.lastNetInfo.sig = info.sig;
        }
        this.MaxAddCnt = info.videoCount;
        this.MaxBattleCnt = info.dayCount;
        // Example: on a fresh instance with dayCount 5, leftBattleCnt goes from -1 to 5.
        if (leftBattleCnt == -1)
            leftBattleCnt = MaxBattleCnt;
        if (leftAddCnt == -1)
            leftAddCnt = MaxAddCnt;
        SaveData();
    }

    public void ResetData(bool needRefreshList = true)
    {
        // Restores both counters from the current Max values. Clearing lastNetInfo afterwards
        // makes the next SetInfo store a full response.
        leftBattleCnt = MaxBattleCnt;
        leftAddCnt = MaxAddCnt;
        NotifyUI();
        lastNetInfo = null;
    }

    public void NotifyUI()
    {
        Message.Send(MsgType.BATTLE_REFRESH_UI);
    }
}

public class BattleInfos
{
    public string id;
    public long sig;
    public int dayCount;
    public int videoCount;

    public List<BattleUserInfo> list;
}

public class BasePostInfo
{
    public int version;
}
public class BattleUserInfo
{
    public string name;
    public int total;
    public int credit;
    public int result;
    public bool hasBattle = false;
}

public class BattleResult
{
    public int status;    //输赢win，lose
    public string text;
    public int total;
    public int credit;

}

public class BattleDefine
{
    /// <summary>
    /// Values sent as PostBattleStart.type.
    /// </summary>
    public const int TYPE_FIGHT = 0;
    public const int TYPE_DELETED = 1;
    public const int TYPE_FIGHT_BACK = 2;

    public const int STATUS_SAFE = 10;
    public const int STATUS_DELETED = 11;
    public const int STATUS_DELETED_AND_CHECKED = 12;
}

public class BattleHeart
{   //我被抢 onBattleHeart
    public int status;    //被抢状态
    public string text;
    public string name;
    public int credit;
}
