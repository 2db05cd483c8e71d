/*
 * Times-up banner that plays its enter animation, then sounds an alarm and closes itself one
 * second later through a delayed UIPopSelf. When its exit animation ends, the object is hidden.
 */
using DG.Tweening;
using UnityEngine;
using UI;

public class TimesUpView : AnimateView
{
    private TimesUpContext mContext;

    protected override void OnInit()
    {
        base.OnInit();
    }

    public override void OnEnter(BaseContext context)
    {
        mContext = context as TimesUpContext;

        SetActive(true);

        base.OnEnter(context);

        PlayAnimation("OnEnter");
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    private void OnCenterClick()
    {
        UIPopSelf();
    }

    private void OnOkClick()
    {
        UIPopSelf();
    }

    protected override void OnEnterAnimateEnd(BaseContext context)
    {
        base.OnEnterAnimateEnd(context);
        // The alarm plays only after the enter animation has finished, and the one-second close
        // timer starts from the same point.
        AudioManager.PlayOneShot(eAudioId.alarm);
        //关闭自己
        Invoke("UIPopSelf", 1f);
    }

    protected override void OnExitAnimateEnd(BaseContext context)
    {
        base.OnExitAnimateEnd(context);

        SetActive(false);
    }
}
