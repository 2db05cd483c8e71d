/*
 * Timed text toast. OnEnter sets the text, forces the layout to resize at once, and plays the
 * enter animation. Update then waits out the duration and starts the exit itself. OnExitAnimateEnd
 * hides the view, runs completed and drops the context.
 */
using UnityEngine;
using UnityEngine.UI;
using UI;

public class TipView : AnimateView
{
    private TipContext context;
    public Text contextTxt;
    public CanvasGroup canvasGroup;
    private float showTime;
    private bool isStart = true;

    public RectTransform panel;//布局组件挂载处
    public ContentSizeFitter fitter;
    private TipContext tipContext;

    public override void OnEnter(BaseContext context)
    {
        tipContext = context as TipContext;

        canvasGroup.alpha = 0;
        contextTxt.text = tipContext.content;
        
        //主动更新计算text的大小，避免计算大小错误
        contextTxt.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        //速度更快的是下面这个函数
        fitter.SetLayoutVertical();
        LayoutRebuilder.ForceRebuildLayoutImmediate(panel);
        
        base.OnEnter(context);
        // Stamped here and again when the enter animation ends, so the duration counts from the
        // end of that animation.
        this.showTime = Time.timeSinceLevelLoad;
        SetActive(true);
        
        
        PlayAnimation("OnEnter");
    }

    void Update()
    {
        if (isStart)
        {
            if (tipContext == null || Time.timeSinceLevelLoad >= showTime + tipContext.duraction)
            {
                // Cleared before OnExit so the exit starts only once; OnEnterAnimateEnd sets it
                // again. With a duration of 2 and an enter animation ending at 10.0 s, the exit
                // starts on the first frame at 12.0 s or later, in scaled time.
                isStart = false;
                OnExit(tipContext);
            }
        } 
    }

    public override void OnExit(BaseContext context)
    {
        contextTxt.text = tipContext.content;
        base.OnExit(context);
        PlayAnimation("OnExit");
    }

    protected override void OnEnterAnimateEnd(BaseContext context)
    {
        base.OnEnterAnimateEnd(context);
        this.showTime = Time.timeSinceLevelLoad;
        isStart = true;
    }

    protected override void OnExitAnimateEnd(BaseContext context)
    {
        base.OnExitAnimateEnd(context);
        
        SetActive(false);

        tipContext.completed?.Invoke();

        tipContext = null;
    }
}
