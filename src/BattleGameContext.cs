/*
 * Carries either a live opponent or a history record into the battle game view, and leaves the
 * other field null so the view can tell which it got. Each Push first reports a battle status to
 * BattleManager, with true for a record, false for a live opponent and -1 as the result, and then
 * pushes the new context.
 */
using UI;

public class BattleGameContext : BattleBaseContext {
    public BattleUserInfo netInfo;
    public HistoryUserInfo recordInfo;

    public BattleGameContext(BattleUserInfo netInfo) :
        base (UIType.BattleGameView) {
        this.netInfo = netInfo;
    }

    public BattleGameContext(HistoryUserInfo recordInfo) :
        base(UIType.BattleGameView) {
        this.recordInfo = recordInfo;
    }

    public static void Push(BattleUserInfo netInfo) {
        MonoBehaviourSingleton<BattleManager>.GetSingleton().SendBattleStatus(false, -1);
        ContextManager.PushContext(new BattleGameContext(netInfo), true);
    }

    public static void Push(HistoryUserInfo recordInfo) {
        MonoBehaviourSingleton<BattleManager>.GetSingleton().SendBattleStatus(true, -1);
        ContextManager.PushContext(new BattleGameContext(recordInfo), true);
    }
}
