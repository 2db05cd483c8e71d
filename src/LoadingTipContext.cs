/*
 * Context for LoadingTipView; PushTip pushes a fresh one onto the ContextManager and Pop removes
 * that view type.
 */
using UI;

public class LoadingTipContext : BaseContext
{
    public LoadingTipContext(UIType uiType) : base(uiType)
    {
    }
    
    public static void PushTip()
    {
        Singleton<ContextManager>.Instance.Push(new LoadingTipContext(UIType.LoadingTipView));
    }

    public static void Pop()
    {
        Singleton<ContextManager>.Instance.Pop(UIType.LoadingTipView);
    }
}
