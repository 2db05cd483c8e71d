/*
 * Context for LoadingGameView, with static helpers that push a new one onto the ContextManager and
 * pop that view type again.
 */
using UI;

public class LoadingGameContext : BaseContext
{
    public LoadingGameContext(UIType uiType) : base(uiType)
    {
    }
    
    public static void PushTip()
    {
        Singleton<ContextManager>.Instance.Push(new LoadingGameContext(UIType.LoadingGameView));
    }

    public static void Pop()
    {
        Singleton<ContextManager>.Instance.Pop(UIType.LoadingGameView);
    }

}
