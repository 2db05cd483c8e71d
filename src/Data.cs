/*
 * Payload and IDs for UI events. stUIEventParams is a value-type bag of general-purpose typed
 * slots, and enUIEventID numbers each event explicitly. The struct is copied on assignment and
 * when passed by value, so a handler that changes its fields changes only its own copy.
 */
using System;
using UnityEngine;
using UI;

// data

public struct stUIEventParams
{
    public bool isGameScene;
    public int int_param1;
    public int int_param2;
    public long long_param1;
    public long long_param2;
    public DateTime dateTime_param1;
    public DateTime dateTime_param2;
    public string str_param1;
    public string str_gameType;
    public bool bool_param1;
    public bool bool_param2;
    public float float_param1;
    /// <summary>
    /// A default struct leaves this field at 0, which names no GameType member (UNKNOW is -1). Its
    /// string fields start as null.
    /// </summary>
    public GameType gameType;
    public Color color_param1;
    public CutoutConfig cutoutConfig_param1;
    public string source;
};

public enum enUIEventID : int
{
    None = 0,
    UI_Game_Reset = 1,
    UI_Game_Hint = 2,
    UI_Game_HintStatus = 3,
    UI_Game_Undo = 4,
    UI_Game_Completed = 5, //游戏完成
    UI_Set_GameHitButtonInteractable = 6,
    UI_Set_GameHintButtonEnable = 7,
    UI_Set_UndoButtonInteractable = 8,
    UI_Game_Skip = 9,
    UI_OnLoad_GameScene = 10,
    UI_Skip_NewbieGuide = 11,
    UI_Disable_GameViewButtons = 12, //除了返回按钮，其他的按钮全部禁用
    UI_Enable_GameViewUndoButton = 13, //打开undo按钮的使用权限
    UI_Close_Shop = 14, //关闭商铺
    Data_PlayerExp_Changed = 15, //经验改变
    Data_PlayerExp_ChangeLog = 16, //经验改变记录
    Data_PlayerCoin_Changed = 17, //角色金币数量改变
    Data_PlayerVit_Changed = 18,
    Data_PlayerStar_Changed = 19,
    Data_PlayerLevel_Changed = 20,
    Data_HalfOverTime_Changed = 21,
    Data_UnLockNewGame = 22, //解锁新的游戏 
    UI_Refresh_UnLockGame = 23, //开放游戏，刷新解锁数据
    UI_Refresh_UnLockDailyMatch = 24, //开放DailyMatch游戏，刷新解锁数据
    Time_SingleGamePlayTime = 25,
    Time_GamePlayTime = 26,
    TASK_GAME_TIME_UPDATE = 27,
    TASK_GAME_VIDEO_UPDATE = 28,
    TASK_NEW_REWARD = 29,
    TASK_NEXT_REWARD_ITEM = 30,
    UI_UPDATE_CUTOUT = 31,
    UI_PAUSE_RED_DOT = 32,

    Data_UnLockSection = 33,
    /// <summary>
    /// MAX_Tag gets 34, one past Data_UnLockSection, which equals the number of IDs from None
    /// through 33.
    /// </summary>
    MAX_Tag
}
