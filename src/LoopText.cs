/*
 * Scrolls and fades one line of text. Init sets the text and resizes it. It then either parks the
 * text at x 0 or starts Update moving it left at 100 units per second until it passes 1.8 widths.
 * Show and Hide slide the text vertically by TEXT_HIGHT while fading the group in or out. Init
 * must run before Show or Hide because it sets textRectTf.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LoopText : MonoBehaviour
{
    const float TEXT_HIGHT=91;
    public Text text;
    public CanvasGroup canvasGroup;
    public ContentSizeFitter fitter;
    private RectTransform textRectTf;
    public GameObject root;

    private bool isLoopEffect = false;
    private float targetX;
    private float curX;
    public void Init(string context,bool isloop=true)
    {
        text.text = context;
        // Forces the fitter to resize now, so sizeDelta.x below holds the width of the new text.
        fitter.SetLayoutHorizontal();

        textRectTf = text.rectTransform;
        if (!isloop)
        {
            textRectTf.SetAnchoredPosition3D_X(0);
        }
        else
        {
            curX = 0;
            textRectTf.SetAnchoredPosition3D_X(curX);
            // With a 200 wide text the end point is -360.
            targetX = -textRectTf.sizeDelta.x*1.8f;
            isLoopEffect = true;
        }
    }
    
    void Update()
    {
        if(isLoopEffect)
        {
            // The scroll runs once and does not wrap; a 200 wide text reaches its end in about 3.6
            // seconds at 100 units per second.
            curX-=Time.deltaTime*100;
            textRectTf.SetAnchoredPosition3D_X(curX);
            if(curX<targetX)
                isLoopEffect = false;
        }
    }

    public void Show(TweenCallback onComplete)
    {
        
        canvasGroup.alpha=0;
        canvasGroup.DOFade(1,0.5f);
        textRectTf.SetAnchoredPosition3D_Y(-TEXT_HIGHT);
        textRectTf.DOAnchorPosY(0,0.5f).OnComplete(onComplete);
    }

    public void Hide(TweenCallback onComplete)
    {
       
        canvasGroup.alpha=1;
        canvasGroup.DOFade(0,1);
        textRectTf.DOAnchorPosY(TEXT_HIGHT,1).OnComplete(onComplete);
    }
}
