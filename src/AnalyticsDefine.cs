/// <summary>
/// Collects the string literals the game logs for analytics, grouped by heading into event names,
/// lowercase keys and fixed values. Every member except LEVEL_TIME is a compile-time constant, and
/// C# copies const values into calling code when it is compiled, so changing a string here reaches
/// separately built callers only after they are rebuilt.
/// </summary>
public static class AnalyticsDefine
{
    public const string DEVICE_INFO = "Device_Info";

    //Frame Rate
    public const string SWITCH_FRAME_RATE = "Frame_Rate_Switch";
    public const string DEFAULT_FRAME_RATE = "Frame_Rate_Default";

    //APP_BOOT
    public const string APP_BOOT1 = "APP_BOOT1";
    public const string APP_BOOT2 = "APP_BOOT2";
    public const string APP_BOOT3 = "APP_BOOT3";
    public const string APP_BOOT4 = "APP_BOOT4";
    public const string APP_BOOT5 = "APP_BOOT5";
    public const string APP_BOOT6 = "APP_BOOT6";
    public const string APP_BOOT7 = "APP_BOOT7";
    public const string APP_BOOT8 = "APP_BOOT8";
    public const string APP_BOOT9 = "APP_BOOT9";
    public const string APP_BOOT10 = "APP_BOOT10";

    //Red
    public const string RED_INIT_STAGE1 = "RED_INIT_STAGE1";
    public const string RED_INIT_STAGE2 = "RED_INIT_STAGE2";
    public const string RED_INIT_INVOKE = "RED_INIT_INVOKE";
    public const string RED_INIT_SEND = "RED_INIT_SEND";
    public const string RED_INIT_FINISH = "RED_INIT_FINISH";
    public const string RED_GET = "RED_GET";
    public const string RED_OPEN_SEND = "RED_OPEN_SEND";
    public const string RED_OPEN_FINISH = "RED_OPEN_FINISH";
    public const string RED_SAVE_SEND = "RED_SAVE_SEND";
    public const string RED_SAVE_FINISH = "RED_SAVE_FINISH";
    public const string RED_REDRAW_SEND = "RED_REDRAW_SEND";
    public const string RED_REDRAW_FINISH = "RED_REDRAW_FINISH";
    public const string RED_OPEN_FIRST = "RED_OPEN_FIRST";
    //ADS
    public const string AD_REQUEST = "AD_Request"; // 请求
    public const string AD_RESPONSE = "AD_Response"; // 返回
    public const string AD_REQUIRE = "AD_Require"; // 事件
    public const string AD_SHOW = "AD_Show"; // 展示/显示
    public const string AD_SHOW_FAILED = "AD_ShowFailed"; 
    public const string AD_CLICK = "AD_Click"; // 点击
    //ITEM
    public const string ITEM_PRODUCE = "Item_Produce";
    public const string ITEM_CONSUME = "Item_Consume";
    //Level
    public const string LEVEL_START = "Level_Start"; //闯关开始
    public const string LEVEL_FINISH = "Level_Finish"; //闯关结束
    public const string LEVEL_PUNISHED = "Level_Punished"; //掉落惩罚
    public const string LEVEL_REVIVE = "Level_Revive"; //复活
    public const string LEVEL_GIVEUP = "Level_Giveup";
    public const string LEVEL_RESTART = "Level_Restart";
    // general
    public const string CHECK_UPDATE = "CHECK_UPDATE"; //检查更新
    // page
    public const string PAGE_SHOW = "Page_Show";
    public const string CODE = "Code"; //代码
    public const string WORLDMAP_CHOSELEVEL = "WorldMap_ChoseLevel";
    // push
    public const string NOTIFICATION_RECEIVE = "Notification_Receive"; //通知收到
    public const string NOTIFICATION_CLICK = "Notification_Click"; //通知点击
    public const string NOTIFICATION_SCHEDULE = "Notification_Schedule"; //推送时间
    /// <summary>
    /// A static field rather than a const, so it can be reassigned at run time and cannot be used
    /// as a switch case label or attribute argument.
    /// </summary>
    public static string LEVEL_TIME = "level_time"; //闯关时间

    //keyword
    public const string SOURCE = "source";
    public const string VOL = "vol";
    public const string STORAGE = "storage";
    public const string LEVEL = "level";
    public const string SPOT = "spot";
    public const string TOKEN = "token";
    public const string REWARD = "reward";
    public const string AD_GROUP = "adgroup";
    public const string AD_UNIT = "adunit";
    public const string AD_KEY = "adkey";
    public const string AD_TYPE = "adtype";
    public const string PLATFORM = "platform";
    //AdNetwork
    public const string AD_LOAD_TIME = "loadTime";
    public const string AD_NETWORK = "network";
    public const string AD_MSG = "msg";
    //Level
    public const string MAXLV = "maxlv";
    public const string LIFE = "life";
    public const string COIN = "coin";
    public const string STAR = "star";
    public const string DIAMOND = "diamond";
    public const string BALL = "ball";
    public const string VITALITY = "vitality";
    public const string EXTRA = "extra";
    public const string COIN_WIN = "coin_win";
    public const string STAR_WIN = "star_win";
    public const string DIAMOND_WIN = "diamond_win";
    //Punished
    public const string TYPE = "type";
    public const string ENEMY = "enemy";
    public const string POSITION_X = "position_x";
    public const string POSITION_Y = "position_y";
    public const string FATAL = "fatal";
    //Revive
    public const string FLAG = "flag";
    public const string PAYMENT = "payment";
    //Restart
    public const string RESTART_SOURCE = "source";
    //Page
    public const string PAGE = "Page";
    //Punish
    public const string PUNISHED_FALL = "fall";
    /// <summary>
    /// PUNISHED_ENEMY equals ENEMY and REVIVE_PAYMENT_COIN below equals COIN, so a logged "enemy"
    /// or "coin" may come from either constant.
    /// </summary>
    public const string PUNISHED_ENEMY = "enemy";
    public const string PUNISHED_TIME = "tiime";
    public const string REVIVE_PAYMENT_COIN = "coin";
    public const string REVIVE_PAYMENT_VIDEOADS = "videoads";
    public const string RESTART_SOURCE_REVIVE = "revive";
    public const string RESTART_SOURCE_PAUSE = "pause";
    public const string COLLECT_STAR = "collect_star";


    //--------Api Event 价值---------
    //关卡开始
    public const string EVENT_LEVEL_START = "level_start";
    //关卡失败
    public const string EVENT_LEVEL_FAIL = "level_fail";
    //关卡完成
    public const string EVENT_LEVEL_COMPLETE = "level_complete";
    //局内购买
    public const string EVENT_GAME_BUY_ITEM = "game_buy_item";
    public const string EVENT_GAME_BUY_LIFE = "game_buy_life";
    public const string EVENT_GAME_BUY_COIN = "game_buy_coin";
    //红包领取
    public const string EVENT_RED_PACKET_TRIGGER = "rp_trigger";
    public const string EVENT_RED_PACKET_OPEN = "rp_open";
    public const string EVENT_RED_PACKET_SAVE = "rp_save";
    public const string EVENT_RED_PACKET_CLOSE = "rp_close";
    public const string EVENT_RED_PACKET_NOT_READY = "rp_not_ready";
    public const string EVENT_RED_PACKET_ERROR = "rp_error";
    //插屏错误
    public const string EVENT_INTERSTITIAL_NOT_READY = "int_not_ready";
    public const string EVENT_INTERSTITIAL_DISABLED = "int_disabled";
    //激励视频错误
    public const string EVENT_RV_DISABLED = "rv_disabled";
    public const string EVENT_RV_NOT_READY = "rv_not_ready";
    public const string EVENT_RV_ERROR = "rv_error";
} //AnalyticsDefine
