/*
 * Network-error popup that plays a sound on entry. After its exit animation ends, it invokes the
 * confirm callback if the play button closed it and the close callback otherwise, then hides
 * itself.
 */
using UI;

public class NetworkErrorView: AnimateView
{
    private System.Action onConfirm;
    private System.Action onClose;
    private bool isConfirm;

    public override void OnEnter(BaseContext context)
    {
        SetActive(true);
        base.OnEnter(context);

        onConfirm = (context as NetworkErrorContext).onConfirm;
        onClose = (context as NetworkErrorContext).onClose;

        InitUI();
        
        // Reset on each entry so that a close by any path other than OnBtnPlay runs onClose.
        isConfirm = false;
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    protected override void OnExitAnimateEnd(BaseContext context)
    {
        if (isConfirm)
        {
            onConfirm?.Invoke();
        }
        else
        {
            onClose?.Invoke();
        }

        SetActive(false);
    }

    public void InitUI()
    {
        AudioManager.PlayOneShot(eAudioId.unlock);
    }

    /// <summary>
    /// 按下按键
    /// </summary>
    public void OnBtnPlay()
    {
        isConfirm = true;
        UIPopSelf(UIType.NetworkErrorView);
    }

    public void OnBtnCloseClicked()
    {
        UIPopSelf();
    }
    
}
