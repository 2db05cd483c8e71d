/*
 * Packet that drops in and then flies into the reward button. When the flight ends, it marks an
 * unopened reward and makes the button pulse through the dismiss hook. A tap before then ends the
 * flight and opens the packet directly.
 */
using System.Linq;
using ThirdInnerSdk;
using UI;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RedPackageFlyView : BaseView
{
    public const float MOVE_TIME = 0.6f;
    public const float ENTER_TIME = 0.7f;

    public GameObject rootObj;
    public Button openButton;

    public Vector3 orgPos;
    public Vector3 orgScale;

    protected override void OnInit()
    {
        base.OnInit();
        orgPos = rootObj.transform.position;
        orgScale = rootObj.transform.lossyScale;
    }
    /// <summary>
    /// The local transform is reset so that a reused view starts clean. Kill(this) removes collect
    /// tweens left from an earlier showing, because those tweens target the view. The new enter
    /// tween targets the transform, so it keeps running.
    /// </summary>
    public override void OnEnter(BaseContext context)
    {
        SetActive(true);
        rootObj.transform.localPosition = Vector3.zero;
        rootObj.transform.localScale = Vector3.one;
        base.OnEnter(context);

        openButton.onClick.AddListener(OnClick);

        PlayEnterAnim();
        DOTween.Kill(this);
    }

    private void PlayEnterAnim()
    {
        // Starts 100 units above its rest position and slides down over 0.7 seconds.
        rootObj.transform.localPosition = Vector3.up*100;
        rootObj.transform.DOLocalMove(Vector3.zero, ENTER_TIME).OnComplete(() =>
        {
            PlayCollectAnim();
        });
    }

    protected void PlayCollectAnim()
    {
        if (MonoSingletionBase<RedPacketManager>.Instance.redPackageButton != null)
        {
            var camera = Camera.allCameras.ToList().Find(c => c.tag == "uiCamera");
            var tarPos = MonoSingletionBase<RedPacketManager>.Instance.redPackageButton.transform.position;
            var curPos = RectTransformUtility.WorldToScreenPoint(camera, tarPos);
            Debug.Log("targetPos=" + tarPos + ",pos=" + curPos);

            // Waits 0.45 seconds, then moves to the button and shrinks to 0.1 over 0.6 seconds.
            // The screen point is only logged. Without a button, the view just closes.
            var delay = 0.75f * 0.6f;
            rootObj.transform.DOMove(tarPos, MOVE_TIME).SetDelay(delay).SetTarget(this);
            rootObj.transform.DOScale(Vector3.one * 0.1f, MOVE_TIME).SetDelay(delay).SetTarget(this).OnComplete(() =>
            {
                UIPopSelf();
                SetActive(false);
                MonkeySDK.inst.UserData.hasUnopenReward = true;

                MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketDismiss("true|false", false);
            });
        }
        else
        {
            UIPopSelf();
        }

    }

    public override void UIPopSelf()
    {
        base.UIPopSelf(false);
    }

    public override void OnExit(BaseContext context)
    {
        openButton.onClick.RemoveAllListeners();
        base.OnExit(context);
 
       SetActive(false);        
    }

    private void OnClick()
    {
        Debug.Log("OnClick");
        // The flight ends here with the view, so the packet opened now is not marked unopened again.
        DOTween.Kill(rootObj.transform);
        DOTween.Kill(this);
        UIPopSelf();
        MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketClick(RedPacketManager.RP_SOURCE_FLY, true);
        // Listeners are removed so that a second tap cannot open the packet again.
        openButton.onClick.RemoveAllListeners();
    }
}
