/*
 * Shows a DialogContext, remembers which of its two buttons closed it, then runs that button's
 * callback once. OnEnter copies the context's text and callbacks and re-enables the buttons. A
 * click records the choice in isOk and pops the view. OnExit disables the buttons, and the
 * context's isExitAnimCall decides whether the callback runs there or in OnExitAnimateEnd.
 */
using UnityEngine;
using UnityEngine.UI;
using UI;

public class DialogView : AnimateView
{
    public Button btnOk;
    public Button btnCenter;
    public Text txtTitle;
    public Text txtContent;
    public Text txtOk;
    public Text txtCenter;
    private System.Action onOk;
    private System.Action onCenter;
    private DialogContext mContext;
    /// <summary>
    /// False unless the OK button was pressed, so any other way of closing counts as the center
    /// choice.
    /// </summary>
    private bool isOk;

    protected override  void OnInit()
    {
        base.OnInit();
        if(btnOk != null)
            btnOk.onClick.AddListener(OnOkClick);

        if(btnCenter != null)
            btnCenter.onClick.AddListener(OnCenterClick);
    }

    public override void OnEnter(BaseContext context)
    {
        mContext = context as DialogContext;
        if (txtTitle)
        {
            txtTitle.text = mContext.title;
        }
        
        if(txtContent != null)
            txtContent.text = mContext.content;

        this.onOk = mContext.onOk;
        this.onCenter = mContext.onCenter;
        this.isOk = false;

        if (btnCenter != null)
            btnCenter.interactable = true;
        if (btnOk != null)
            btnOk.interactable = true;

        
        SetActive(true);
        
        base.OnEnter(context);
        
        PlayAnimation("OnEnter");
    }

    public override void OnExit(BaseContext context)
    {
        if (btnCenter != null)
            btnCenter.interactable = false;
        if (btnOk != null)
            btnOk.interactable = false;
        
        base.OnExit(context);
        
        if (!mContext.isExitAnimCall)
        {
            CallAction();
        }
    }

    private void OnCenterClick()
    {
        isOk = false;
        UIPopSelf();
    }

    private void OnOkClick()
    {
        // isOk is set before UIPopSelf so that CallAction, reached on the exit path, sees the
        // choice.
        isOk = true;
        UIPopSelf();
    }

    protected override void OnExitAnimateEnd(BaseContext context)
    {
        base.OnExitAnimateEnd(context);
        
        SetActive(false);
        
        if (mContext.isExitAnimCall)
        {
            CallAction();
        }
    }

    private void CallAction()
    {
        if (isOk)
        {
            onOk?.Invoke();
        }
        else
        {
            onCenter?.Invoke();
        }

        // Both callbacks are cleared, so a second CallAction in the same showing invokes nothing.
        onOk = null;
        onCenter = null;
    }

}
