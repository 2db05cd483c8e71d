// Operations, reply types, status codes and the login token of the red-packet and battle server client (MonkeySDK).
namespace ThirdInnerSdk {
    /// <summary>
    /// Message keys of the SDK. Each server operation is posted to "/monkey/" plus its name in lower
    /// case, and its reply is handed out with Message.Send under the same key.
    /// </summary>
    public enum OPERATION {
        REMOTE_CONFIG_REFRESH,  //远程配置已刷新（RemoteHelper发出）
        START_USER_ACCOUNT,     //登录，回复UserData
        QUERY_REWARD,           //查询红包金额，回复BaseResponseInfo
        PERFORM_REWARD,         //存入红包，回复BaseResponseInfo
        REDRAW_HISTORY,         //提现记录，回复RedrawHistoryData[]
        PERFORM_REDRAW,         //提现，回复UserData
        BATTLE_INFOS,           //抢夺对手列表，回复BattleInfos
        BATTLE_START,           //抢夺/反杀结果，回复BattleResult
        BATTLE_HISTORY,         //抢夺记录，回复HistoryInfos
        REVENGE_INFOS,          //被抢记录，回复HistoryInfos
        BATTLE_HEART,           //心跳，回复BattleHeart
    }

    /// <summary>
    /// Reply of QUERY_REWARD and PERFORM_REWARD; money in hundredths.
    /// </summary>
    public class BaseResponseInfo {
        public int credit;      //红包金额
        public int totalCash;   //操作后的余额
    }

    /// <summary>
    /// One withdrawal record.
    /// </summary>
    public class RedrawHistoryData {
        public string redrawM;  //订单号
        public long bonusT;     //提现时间（毫秒）
    }

    /// <summary>
    /// Values of UserData.status.
    /// </summary>
    public class BaseConfig {
        public const int STATUS_RED_REACH_NONE = 0;         //未提现
        public const int STATUS_RED_REACH_ING = 1;          //首次提现审核中
        public const int STATUS_RED_REACH_FINISH = 2;       //提现已完成
        public const int STATUS_RED_REACH_ING_AGAIN = 3;    //再次提现审核中
    }

    /// <summary>
    /// Codes the game reports with the rp_error event.
    /// </summary>
    public enum ErrorCodeDefine {
        NOT_WORKING,
        NOT_LOGIN,
        NOT_SHOWED,
    }

    /// <summary>
    /// Login token, sent with every request; empty until the first login of this run succeeds.
    /// </summary>
    public static class UserSetting {
        public static string Token { get; set; }
    }
}
