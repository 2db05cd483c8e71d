/*
 * A plain loading tip with no animation. OnEnter stores the context and activates the view before
 * the base enter runs, and OnExit runs the base exit and then hides it.
 */
using DG.Tweening;
using UnityEngine;
using UI;

public class LoadingTipView : BaseView
{
    private LoadingTipContext mContext;

    protected override  void OnInit()
    {
        base.OnInit();
    }

    public override void OnEnter(BaseContext context)
    {
        mContext = context as LoadingTipContext;
        
        SetActive(true);
        
        base.OnEnter(context);

    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        
        SetActive(false);
    }

    private void OnCenterClick()
    {
        UIPopSelf();
    }

    private void OnOkClick()
    {
        UIPopSelf();
    }

}
