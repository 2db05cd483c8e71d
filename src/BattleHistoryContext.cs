/*
 * Context for the battle history screen; Push opens it with no parameters.
 */
using UI;

public class BattleHistoryContext : BattleBaseContext {
    public BattleHistoryContext() :
    base(UIType.BattleHistoryView) {

    }

    public static void Push() {
        ContextManager.PushContext(new BattleHistoryContext(), true);
    }
}
