/*
 * Shows the startup loading screen with a random tip and an animated progress bar. Awake stores
 * the instance in a static field that the static SetActive and SetProgress use, so neither can run
 * before Awake. Each SetProgress call replaces any running bar tween.
 */
using DG.Tweening;
using ThirdSdk;
using UnityEngine;
using UnityEngine.UI;
public class LauncherContext : UI.BaseContext
{
    public LauncherContext()
        : base(UI.UIType.LauncherView)
    {
    }
}

public class LauncherView : MonoBehaviour
{
    [SerializeField]
    private Slider sliderProgress;

    [SerializeField]
    private Text txtProgress;

    public Text tipText;

    private static Tweener tweener;

    private System.Collections.Generic.List<string> tips = new System.Collections.Generic.List<string>()
     {
         "找不到答案？可以试一下点击提示按钮。",
         "找到图中五个答案，即可获得胜利。",
         "每局游戏都是有时间限制的。",
         "切记不要随便点击，点击到非正确答案位置反而会扣时间噢。",
         "在规定的时间内，没有找到足够的正确答案，游戏失败。",
         "5星好评将会激励我们开发越多好玩的游戏内容和功能。",
         "体力不足，可以观看视频广告增加体力。"
     };

    private static LauncherView _instance;

    private void Awake()
    {
        _instance = this;
        // Random.Range with integer bounds excludes the upper bound, so the index is 0 to Count-1.
        tipText.text = tips[Random.Range(0, tips.Count)];
        SetProgress("准备启动游戏", 0);
    }

    public static void SetActive(bool active)
    {
        _instance.gameObject.SetActive(active);
        if (active == false)
        {
            // Hiding also destroys the loading screen after 0.1 s; the static instance still
            // refers to it afterwards.
            Destroy(_instance.gameObject, 0.1f);
        }
    }

    public static void SetProgress(string strProgress, int progress,float duration=0.2f,System.Action action=null)
    {
        _instance.txtProgress.text = "";
        if (tweener != null)
        {
            tweener.Kill();
        }
        // Progress is a percentage: 75 tweens the slider from its current value to 0.75 over
        // duration; the callback clears the static tweener when it completes.
        tweener = _instance.sliderProgress.DoSliderValueTween(_instance.sliderProgress.value, progress / 100f, duration,action).OnComplete(()=> { tweener = null;});
    }
}
