/// <summary>
/// Event type IDs, numbered explicitly and without gaps from 0 to 35, so the next new member needs
/// 36. If a number is repeated, two names compare equal, and a switch that lists both will not
/// compile because it has duplicate case labels.
/// </summary>
public enum MsgType : int
{
    //服务器推送的类型
    CLOUD_FADE_OVER = 0,//奖励动画播放完成
    COIN_FLY_END = 1,//奖励开始

    REMOVE_ADS_UPDATE = 2,
    ADS_STATE_CHANGE = 3,

    PASS_NORMAL_LEVEL = 4,
    // 奖励广告播放状态更新
    ADS_WATCH_CHANGE= 5,
    PURCHASE_START = 6,
    APP_RESUME = 7,//游戏切换到后台, 点击唤醒时调用
    CLAIM_REWARD = 8,//早晚领取奖励成功
    CLAIM_REWARD_SHOW = 9, //领取奖励动画播放结束
    EXCHANGE_ITEM = 10, //道具兑换通知
    //客户端内派发事件的类型定义
    CLOSE_LOADING_TIP = 11,
    GAME_INITIALIZED = 12,        // 游戏类初始化完成， 如GameViewMgr未初始化
    GAME_PLAY_STATE = 13,
    GAME_REVIVAL = 14,
    LEVEL_INITIALIZED = 15,       // 关卡数据加载完成

    ITEM_COLLECT = 16,
    ITEM_USE = 17,
    ITEM_CHANGE = 18,

    FAKE_GAME_PAD_KEY_DOWN = 19,
    FAKE_GAME_PAD_KEY_UP = 20,
    GAME_PAD_KEY_DOUBLE = 21,
    GAME_PAD_KEY_DOWN = 22,
    GAME_PAD_KEY_UP = 23,
    GAME_PAD_STATUS = 24,
    CAMERA_ACTION = 25, //相机相关
    OPEN_UI = 26,       //打开UI
    CLOSE_UI = 27,      //关闭UI
    GAME_UI_ACTION = 28, //游戏界面相关的按鈕操作
    AD_CLICK = 29,      //点击左右移动动作,原生广告已失效
    CLICK_PUSH = 30, //点击通知栏推送
    ON_TRIGGER_RED = 31, // 开关UI红点
    BATTLE_REFRESH_UI = 32, //战令界面数据刷新，更多数据
    TOMORROW_COMMING = 33, // 次日降临
    BATTLE_NOTIFY = 34,             // 战令卡牌面板通知
    CHANGE_LANGUAGE = 35,           // 更改语言

}
