/*
 * Shows a loading view whose icon circles endlessly. OnEnter activates the view and starts a
 * looping DOTween path around the icon's first-seen position. OnExit kills every tween on the icon
 * and hides the view.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UI;
using Random=UnityEngine.Random;

public class LoadingGameView : BaseView
{
    private LoadingGameContext mContext;

    public Transform icon;
    private Vector3? iconCenter;
    protected override  void OnInit()
    {
        base.OnInit();
    }

    public override void OnEnter(BaseContext context)
    {
        mContext = context as LoadingGameContext;
        
        SetActive(true);
        
        base.OnEnter(context);
        PlayAnim();
    }

    private void PlayAnim()
    {
        if (icon)
        {
            var itemNum = 12;
            var raius = 50f;
            // The centre is where the icon stood at the first enter, before it was moved onto the path.
            iconCenter = iconCenter ?? icon.transform.position;
            var center = iconCenter.Value;
            // This is integer division: 360 / 12 gives 30 degrees between stops, so the 12 points
            // cover a full turn. A count that does not divide 360 is truncated, for example 7
            // gives 51.
            var angle = 360 / itemNum;
            var paths = new List<Vector3>();
            var initPos = Vector3.zero;
            for (int i = 0; i < itemNum; i++)
            {
                var point = (center + Vector3.up * raius);
                
                var destPos = GameUtil.V3RotateAround(point, -angle*i, center, Vector3.forward);
                if (i == 0)
                {
                    initPos = destPos;
                }
                paths.Add(destPos);
            }

            // The first point is appended again so the path closes, and each 2-second lap ends
            // where the next one starts. SetLoops(-1) repeats it forever.
            paths.Add(initPos);
            icon.position = initPos;
            icon.DOPath(paths.ToArray(), 2).SetEase(Ease.Linear).SetLoops(-1);
        }
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        if (icon)
            DOTween.Kill(icon);
        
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
