using LitJson;

public class HistoryUserInfo {

    /// <summary>
    /// Views compare against the values shown here: RevengeItem treats type 2 as already struck
    /// back and hides its button.
    /// </summary>
    public int type;		//抢夺的类型0-每日任务，1-普通抢夺，2-反杀
    public int credit;		//抢夺的金额
    public long time;		//抢夺的时间
    public string name;		//抢夺玩家的昵称
    /// <summary>
    /// Only 1 counts as a win in BattleGameView and RevengeItem; any other value shows as a loss.
    /// </summary>
    public int backResult;		//反杀的结果0-抢夺（输），1-被抢（赢）
    public int backCredit;		//反杀的结果分数
}
