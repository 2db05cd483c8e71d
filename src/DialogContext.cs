/*
 * Carries a dialog's title, body text and two button callbacks into DialogView, and its static
 * helpers build such contexts and push them onto the ContextManager stack. isExitAnimCall picks
 * when DialogView runs the chosen callback: true waits for the exit animation to end, while false
 * runs it as soon as the view exits, which both helpers choose.
 */
using UI;

public class DialogContext : BaseContext
{
    public string title;
    public string content;
    public System.Action onOk;
    public System.Action onCenter;
    public bool isExitAnimCall = true;

    /// <summary>
    /// Set true when the exit-confirm dialog is pushed; its callback wrappers clear it before the
    /// caller's own callback runs.
    /// </summary>
    public static bool isOpenExit;

    public DialogContext(string _title, string _content, System.Action _onOk, System.Action _onCenter, UIType uiType) : base(uiType)
    {
        this.title = _title;
        this.content = _content;
        this.onOk = _onOk;
        this.onCenter = _onCenter;
    }
    
    
    public static void PushDialog(string title, string content,  System.Action ok, System.Action center, UIType uiType = null)
    {
        if (uiType == null)
        {
            uiType = UIType.DialogView;
        }
        
        var pushTo = new DialogContext(title, content, ok, center, uiType);
        pushTo.isExitAnimCall = false;
        Singleton<ContextManager>.Instance.Push(pushTo);
    }

    public static void PushExitAffirm(string title, string content, System.Action ok, System.Action center = null)
    {
        isOpenExit = true;
        var context = new DialogContext(title, content, 
            () =>
            {
                isOpenExit = false;
                ok?.Invoke();
            }, 
            () =>
            {
                isOpenExit = false;
                center?.Invoke();
            }, UIType.ExitAffirmView);
        
        context.isExitAnimCall = false;
        
        Singleton<ContextManager>.Instance.Push(context);
    }

}
