/*
 * Context for TimesUpView, with static helpers that push a new one onto the ContextManager and pop
 * that view type.
 */
using UI;

public class TimesUpContext : BaseContext
{
    public TimesUpContext(UIType uiType) : base(uiType)
    {
    }

    public static void PushTip()
    {
        Singleton<ContextManager>.Instance.Push(new TimesUpContext(UIType.TimesUpView));
    }

    public static void Pop()
    {
        Singleton<ContextManager>.Instance.Pop(UIType.TimesUpView);
    }

}
