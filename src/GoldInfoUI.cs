/*
 * Pulses the gold icon's scale to mark coins arriving.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GoldInfoUI:MonoBehaviour {

    public Image goldImage;

    public void showCoinReachAnim(float animTime) {
        float tweenTime = 0.1f;
        // Each pulse takes 0.1s: scale up to 1.4, then back to 1, 0.05s each. The count rounds up,
        // so animTime 0.25 gives 2 pulses plus 1 for the remainder, which is 3 pulses lasting
        // 0.3s.
        int loop = (int) (animTime / tweenTime);
        if (loop < animTime / tweenTime) {
            loop ++;
        }
        var sequence = DOTween.Sequence();
        sequence.Append(goldImage.transform.DOScale(1.4f, tweenTime / 2));
        sequence.Append(goldImage.transform.DOScale(1f, tweenTime / 2));
        sequence.SetLoops(loop);
    }
}
