/*
 * Hands NetworkErrorView a confirm callback and an optional close callback that defaults to null.
 */
using UI;

public class NetworkErrorContext : BaseContext
{
    public System.Action onConfirm;
    public System.Action onClose;

    public NetworkErrorContext(System.Action onConfirm, System.Action onClose = null) : base(UIType.NetworkErrorView)
    {
        this.onConfirm = onConfirm;
        this.onClose = onClose;
    }
}
