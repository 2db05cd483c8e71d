/*
 * Context that opens RedPackageFlyView without replacing the current screen.
 */
using UI;

public class RedPackageFlyContext : RedBaseContext
{
    public RedPackageFlyContext() : base(UIType.RedPackageFlyView)
    {
    }

    public static void Push()
    {
        ContextManager.PushContext(new RedPackageFlyContext(), false);
    }
}
