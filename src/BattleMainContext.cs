/*
 * Context for the main battle screen. page selects the starting tab in BattleMainView: 0 for the
 * battle list and 1 for the revenge list.
 */
using UI;
using ThirdInnerSdk;
using UnityEngine;
using UnityEngine.UI;

public class BattleMainContext : BattleBaseContext {
    public int page;
    public BattleMainContext(int page) :
        base(UIType.BattleMainView) {
        this.page = page;
    }

    public static void Push(int page) {
        ContextManager.PushContext(new BattleMainContext(page), true);
    }
}
