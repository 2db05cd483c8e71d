/*
 * Drives a tutorial hand sprite that shows either a tap or a drag along a path. Each animation is
 * a DOTween sequence of timer tweens whose callbacks swap between the normal and pressed finger
 * sprites. Each Start*Anim method builds one sequence, stores it as currentSequence and returns
 * it. When that sequence ends, the hand is hidden, and while loopCount is positive a coroutine
 * shows it again after one second and restarts the same sequence. The *Coroutine variants wait a
 * delay before building, and StopGuideAnim should come before starting another guide, since only
 * the latest sequence and coroutine are tracked.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class GuideHand : MonoBehaviour
{
    public Sprite fingerNormal;
    public Sprite fingerClick;

    /// <summary>
    /// Replays happen only while this is positive. Only MoveAnimCoroutine lowers it, so tap and
    /// move-only guides keep replaying as long as it stays above zero.
    /// </summary>
    public int loopCount = 99;//循环播放次数（不播放循环的传0）

    /// <summary>
    /// Latest sequence built by a Start*Anim method; SetAutoKill(false) keeps it alive after
    /// completion so LoopAnimCoroutine can restart it.
    /// </summary>
    private Sequence currentSequence;//当前动画实例
    /// <summary>
    /// Holds only the most recent coroutine; starting another overwrites this handle, so
    /// StopGuideAnim stops just that one.
    /// </summary>
    private Coroutine currentCoroutine;//当前协程

    /// <summary>
    /// 正常手势
    /// </summary>
    public void ShowNormal()
    {
        GetComponent<SpriteRenderer>().sprite = fingerNormal;
    }

    /// <summary>
    /// 点击手势
    /// </summary>
    public void ShowClick()
    {
        GetComponent<SpriteRenderer>().sprite = fingerClick;
    }

    #region Loop动画

    /// <summary>
    /// Runs after a sequence has completed and hidden the hand. It waits delay seconds, makes the
    /// hand visible again and restarts the stored sequence from the beginning. That sequence's
    /// OnComplete then schedules the next replay.
    /// </summary>
    private IEnumerator LoopAnimCoroutine(float delay = 1f)
    {
        yield return new WaitForSeconds(delay);//等待
        ShowHand();
        if (currentSequence != null)
        {
            currentSequence.Restart();//播放tap动画
        }
    }
    
    /// <summary>
    ///  开启循环播放协程
    /// </summary>
    private void StartLoopCoroutine()
    {

        // At zero or below, the hand simply stays hidden after the sequence ends.
        if (loopCount<=0)
        {
            return;
        }
        currentCoroutine =  StartCoroutine(LoopAnimCoroutine(1));
    }

    #endregion


    #region 手势Tap动画
    
    /// <summary>
    /// 播放tap动画
    /// </summary>
    public Sequence StartTapAnim(Vector3 position,float duration = 1.5f)
    {
        // Splits duration into three equal timer tweens: the normal finger for the first third,
        // the pressed finger for the second, and the normal finger again for the last. With the
        // default 1.5, each step is 0.5s. On completion the hand hides and a replay is scheduled.
        Sequence sequence = DOTween.Sequence();

        // OnStart runs when the sequence first starts playing; that is when the hand is shown,
        // placed at position and set to the normal sprite.
        sequence.OnStart(() =>
        {
            ShowHand();
            transform.position = position;
            ShowNormal();
        });
        
        duration /= 3;

        Tween tween = EmptyTweenAnim(duration);
        tween.OnComplete(() =>
        {
            ShowClick();
        });
        sequence.Append(tween);
        
        tween = EmptyTweenAnim(duration);
        tween.OnComplete(() =>
        {
            ShowNormal();
        });
        sequence.Append(tween);
        
        tween = EmptyTweenAnim(duration);
        sequence.Append(tween);

        sequence.OnComplete(() =>
        {
            HideHand();
            StartLoopCoroutine();
        });

        sequence.SetAutoKill(false);
        currentSequence = sequence;
        return sequence;
    }
    
    /// <summary>
    /// A 0-to-1 tween whose setter ignores the value, so it only takes time; the sequences use it
    /// as a timed slot and hang sprite changes on its OnComplete.
    /// </summary>
    public static Tweener EmptyTweenAnim(float duration)
    {
        return DOTween.To(()=> 0, (value)=> {}, 1, duration);
    }

    /// <summary>
    /// 开启协程播放Tap动画
    /// </summary>
    public void StartTapAnimCoroutine(Vector3 position, float duration = 1.5f, float delay = 1)
    {
        // Builds the tap sequence after delay seconds; calling StopGuideAnim during the wait
        // cancels it through currentCoroutine.
        currentCoroutine = StartCoroutine(TapAnimCoroutine(position,duration,delay));
    }
    
    private IEnumerator TapAnimCoroutine(Vector3 position, float duration = 1.5f, float delay = 1)
    {
        yield return new WaitForSeconds(delay);
        StartTapAnim(position,duration);
    }
    

    #endregion

    #region 手势Move动画

    /// <summary>
    /// 播放Move动画
    /// </summary>
    public Sequence StartMoveAnim(Vector3[] path, float moveDuration = 0.5f)
    {
        // Timeline: 0.5s normal, then the pressed finger for 0.5s, then a linear move along the
        // path over moveDuration, 0.5s still pressed, and 0.5s normal at the end. The total is 2s
        // plus moveDuration, which is 2.5s with the default. path needs at least one point,
        // because OnStart reads path[0].
        Sequence sequence = DOTween.Sequence();
        
        sequence.OnStart(() =>
        {
            ShowHand();
            transform.position = path[0];
            ShowNormal();
        });

        float interval = 0.5f;
        Tween tween = EmptyTweenAnim(interval);
        sequence.Append(tween);
        // A callback attached after Append still fires, because the sequence holds the same tween
        // object.
        tween.OnComplete(() =>
        {
            ShowClick();
        });
        
        tween = EmptyTweenAnim(interval);
        sequence.Append(tween);
        
        tween = transform.DOPath(path, moveDuration)
            .SetEase(Ease.Linear); ;//滑动动画
        sequence.Append(tween);
        
        tween = EmptyTweenAnim(interval);
        sequence.Append(tween);
        tween.OnComplete(() =>
        {
            ShowNormal();
        });
        
        tween = EmptyTweenAnim(interval);
        sequence.Append(tween);
        sequence.OnComplete(() =>
        {
            HideHand();
            StartLoopCoroutine();
        });

        sequence.SetAutoKill(false);
        currentSequence = sequence;
        return sequence;
    }
    
    /// <summary>
    /// 开启协程播放Move动画
    /// </summary>
    public void StartMoveAnimCoroutine(Vector3[] path, float moveDuration = 0.5f, float delay = 1)
    {
        currentCoroutine = StartCoroutine(MoveAnimCoroutine(path,moveDuration,delay));
    }
    
    private IEnumerator MoveAnimCoroutine(Vector3[] path, float moveDuration, float delay)
    {
        // Lowered once per StartMoveAnimCoroutine call, not per replay. With loopCount 1, for
        // example, the call leaves 0 and the finished sequence is not replayed.
        loopCount--;//减少播放次数
        yield return new WaitForSeconds(delay);
        StartMoveAnim(path,moveDuration);
    }
    
    /// <summary>
    /// 开启协程只播放Move动画，无tap
    /// </summary>
    public void StartMoveOnlyAnimCoroutine(Vector3[] path, float moveDuration = 0.5f, float delay = 1)
    {
        currentCoroutine = StartCoroutine(MoveOnlyAnimCoroutine(path,moveDuration,delay));
    }
    
    private IEnumerator MoveOnlyAnimCoroutine(Vector3[] path, float moveDuration, float delay)
    {
        yield return new WaitForSeconds(delay);
        StartOnlyMoveAnim(path,moveDuration);
    }
    
    
    /// <summary>
    /// 只播放Move动画，无tap
    /// </summary>
    public Sequence StartOnlyMoveAnim(Vector3[] path, float moveDuration = 0.5f)
    {
        // The drag without the press: a 0.5s pause, the path over moveDuration, then another 0.5s
        // pause, all with the normal finger. The total is 1s plus moveDuration.
        Sequence sequence = DOTween.Sequence();
        
        sequence.OnStart(() =>
        {
            ShowHand();
            transform.position = path[0];
            ShowNormal();
        });

        float interval = 0.5f;
        Tween tween = EmptyTweenAnim(interval);
        sequence.Append(tween);
        tween.OnComplete(() =>
        {
            ShowNormal();
        });
        
        tween = transform.DOPath(path, moveDuration)
            .SetEase(Ease.Linear); ;//滑动动画
        sequence.Append(tween);
        
        tween = EmptyTweenAnim(interval);
        sequence.Append(tween);
        tween.OnComplete(() =>
        {
            ShowNormal();
        });
        
        sequence.OnComplete(() =>
        {
            HideHand();
            StartLoopCoroutine();
        });
        
        sequence.SetAutoKill(false);
        currentSequence = sequence;
        return sequence;
    }
    
    #endregion
    
    /// <summary>
    /// 停止动画
    /// </summary>
    public void StopGuideAnim()
    {
        // Kill(false) stops the sequence without completing it, so the OnComplete that would
        // schedule a replay never runs. Stopping the coroutine also cancels a replay waiting in
        // LoopAnimCoroutine or a delayed start still pending.
        if (currentSequence!=null)
        {
            currentSequence.Kill(false);
            currentSequence = null;
        }
        HideHand();

        if (currentCoroutine != null)
        {
            StopCoroutine(currentCoroutine);
            currentCoroutine = null;
        }
    }
    
    /// <summary>
    /// Hides the hand by making the sprite transparent rather than deactivating the GameObject, so
    /// this component's coroutines keep running.
    /// </summary>
    public void HideHand()
    {
        gameObject.GetComponent<SpriteRenderer>().color = Color.clear;
    }

    public void ShowHand()
    {
        gameObject.GetComponent<SpriteRenderer>().color = Color.white;
    }

    /// <summary>
    /// Returns false between replays, since the finished sequence is not playing while
    /// LoopAnimCoroutine waits.
    /// </summary>
    public bool IsAnimRunning()
    {
        return currentSequence != null && currentSequence.IsPlaying();
    }
}
