/*
 * DownloadContext carries two callbacks to DownloadView, which shows a panel with one center
 * button. OnEnter maps the context's onExit to the button path, enables the button and plays the
 * enter animation, and an analytics event is sent once that animation ends. Pressing the button
 * pops the view. OnExit then disables the button and invokes onExit at once, without waiting for
 * the exit animation, whose end only hides the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UI;

public class DownloadContext : BaseContext
{
    public System.Action onFinish;
    public System.Action onExit;

    public DownloadContext(System.Action onFinish, System.Action onExit, UIType uiType) : base(uiType)
    {
        this.onFinish = onFinish;
        this.onExit = onExit;
    }
}

public class DownloadView : AnimateView
{
    public Button btnCenter;
    public Text txtTitle;
    public Text txtContent;
    public Text txtCenter;
    private System.Action onCenter;
    private System.Action onFinish;
    private DownloadContext mContext;
    private bool isOk;

    protected override  void OnInit()
    {
        base.OnInit();

        btnCenter.onClick.AddListener(OnCenterClick);
    }

    public override void OnEnter(BaseContext context)
    {
        mContext = context as DownloadContext;
        
        isOk = false;
        this.onCenter = mContext.onExit;
        this.onFinish = mContext.onFinish;

        btnCenter.interactable = true;
        
        SetActive(true);
        
        base.OnEnter(context);
        
        PlayAnimation("OnEnter");
    }

    //进入动画完成，上报检查更新事件
    protected override void OnEnterAnimateEnd(BaseContext context)
    {
        base.OnEnterAnimateEnd(context);
        AnalyticsTool.inst.EventBuild("CHECK_UPDATE", new string[] { "source", "DownloadView", "state", "start" });
    }

    public override void OnExit(BaseContext context)
    {
        // Disabled first so no further click can pop the view again while it is leaving.
        btnCenter.interactable = false;
        base.OnExit(context);

        CallAction();
    }

    private void OnCenterClick()
    {
        isOk = false;
        UIPopSelf();
    }

    private void OnOkClick()
    {
        isOk = true;
        UIPopSelf();
    }

    protected override void OnExitAnimateEnd(BaseContext context)
    {
        base.OnExitAnimateEnd(context);
        
        SetActive(false);
    }

    private void CallAction()
    {
        onCenter?.Invoke();

        // Cleared after the call so onExit runs at most once per showing, until OnEnter assigns it
        // again.
        onCenter = null;
    }

}
