/*
 * Shared base for the battle screen contexts; it only passes the UI type on to BaseContext.
 */
using UI;

public class BattleBaseContext : BaseContext {
    public BattleBaseContext(UIType uIType) :
        base(uIType) {
    }
}
