/*
 * Drives a screen's Animator through four named states that follow the view lifecycle, and fires a
 * matching hook once each state's clip has had time to finish. OnInit caches the controller's
 * clips, the Base Layer index and the OnExit clip length. Each lifecycle override calls the base
 * view, plays a fly-in or fly-out sound where relevant, and hands a state name to
 * SetAnimatorState. That method cancels any pending timer and plays the state if the Animator has
 * it. It then schedules the end hook after the clip length, or calls it at once. Registered IAnim
 * handlers get OnEnter or OnExit in list order, each through GameUtil.TryCatchAction.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace UI
{
    public abstract class AnimateView : BaseView
    {
        /// <summary>
        /// 公用组件，动画,动画控制器命名有规则限定
        /// </summary>
        [SerializeField]
        protected Animator _animator;

        /// <summary>
        /// Clips of the runtime controller, filled in OnInit; until then every lookup by name finds
        /// nothing.
        /// </summary>
        private AnimationClip[] clips;
        /// <summary>
        /// Pending end-of-state hook. SetAnimatorState cancels it before starting another state, so
        /// at most one is outstanding.
        /// </summary>
        protected Timer animatorTimer;
        protected int animatorLayer;
        /// <summary>
        /// Length of the clip named OnExit, read once in OnInit, or 0 when there is none;
        /// ContextManager.Pop waits this long before sending the next screen's cutout.
        /// </summary>
        private float exitAnimationLength;

        //各种每次打开关闭重置的动画派发逻辑
        public interface IAnim
        {
            //进入逻辑
            void OnEnter();
            //退出逻辑
            void OnExit();
        }
        //派发的列表
        protected List<IAnim> anims = new List<IAnim>();

        /// <summary>
        /// 作为View初始化事件
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            if (_animator == null)//界面必须挂载Animator组件
            {
                // Falls back to an Animator on the same GameObject; the next line reads its
                // runtimeAnimatorController without a check, so one must be present.
                _animator = GetComponent<Animator>();
            }
            clips = _animator.runtimeAnimatorController.animationClips;
            // States are checked on this layer, so the controller's layer must be named Base
            // Layer; otherwise GetLayerIndex gives -1.
            animatorLayer = _animator.GetLayerIndex("Base Layer");
            exitAnimationLength = GetAnimationStateLenght("OnExit");
        }

        /// <summary>
        /// 得到动画控制器中相应动画剪辑
        /// </summary>
        /// <param name="clipName"></param>
        /// <returns></returns>
        protected AnimationClip GetAnimatorClipInfo(string clipName)
        {
            if (clips == null)
            {
                return null;
            }

            foreach (var clip in clips)
            {
                // Exact, case-sensitive name match; the first clip with that name wins.
                if (clip.name == clipName)
                {
                    return clip;
                }
            }

            return null;
        }

        /// <summary>
        /// 得到剪辑曲线长度
        /// </summary>
        /// <param name="clipName"></param>
        /// <returns></returns>
        protected float GetAnimationLength(string clipName)
        {
            var clip = GetAnimatorClipInfo(clipName);
            if (clip != null)
            {
                return clip.length;
            }

            // A missing clip yields 0, which SetAnimatorState treats as no wait, so the end hook
            // fires immediately.
            return 0;
        }

        public float GetExitAnimationLength()
        {
            return exitAnimationLength;
        }

        /// <summary>
        /// Animator状态回调
        /// </summary>
        /// <param name="context"></param>
        protected virtual void OnEnterAnimateEnd(BaseContext context)
        {
        }

        /// <summary>
        /// Hooks run by SetAnimatorState after the same-named clip's length, or at once when the
        /// state or clip is missing; the base versions do nothing.
        /// </summary>
        protected virtual void OnPauseAnimateEnd(BaseContext context)
        {
        }

        protected virtual void OnResumeAnimateEnd(BaseContext context)
        {
        }

        protected virtual void OnExitAnimateEnd(BaseContext context)
        {
        }

        #region View标准事件

        public override void OnEnter(BaseContext context)
        {
            // Set here as well as by SetContext, so UIPopSelf pops this context even if OnEnter is
            // called directly.
            currentContext = context;
            base.OnEnter(context);
            // Invoke looks the method up by its name string, so PlayFlyInAudio must keep that
            // exact name.
            PlayFlyInAudioDelay();
            SetAnimatorState(context, "OnEnter");
            anims.ForEach(p =>
            {
                GameUtil.TryCatchAction(p.OnEnter, null);
            });
        }


        public override void OnExit(BaseContext context)
        {
            base.OnExit(context);
            // The exit sound starts 0.1 s late, while the exit state starts right away.
            PlayFlyOutAudioDelay(0.1f);
            SetAnimatorState(context, "OnExit");
            anims.ForEach(p =>
            {
                GameUtil.TryCatchAction(p.OnExit, null);
            });
        }

        public override void OnPause(BaseContext context)
        {
            base.OnPause(context);
            SetAnimatorState(context, "OnPause");
        }

        public override void OnResume(BaseContext context)
        {
            base.OnResume(context);
            currentContext = context;
            SetAnimatorState(context, "OnResume");
        }

        #endregion

        /// <summary>
        /// designed for U3D engine, use to manager Animator state !
        /// </summary>
        /// <param name="context"></param>
        /// <param name="stateName"></param>
        private void SetAnimatorState(BaseContext context, string stateName)
        {
            // Cancelling first stops the previous state's hook from firing late, e.g. an OnEnter
            // end hook arriving after OnExit has begun.
            ResetTimer();
            // The wait uses the clip named like the state, so state and clip names must match or
            // the hook fires without waiting.
            bool hasState = _animator.HasState(animatorLayer, Animator.StringToHash(stateName));
            float delay = 0f;
            if (hasState)
            {
                delay = GetAnimationLength(stateName);
                PlayAnimation(stateName);
                // Update(0) applies the Play now, so the state's first frame shows this frame
                // rather than the next.
                _animator.Update(0);
            }

            System.Action onStateEnd = () =>
            {
                switch (stateName)
                {
                    case "OnEnter":
                        OnEnterAnimateEnd(context);
                        break;
                    case "OnPause":
                        OnPauseAnimateEnd(context);
                        break;
                    case "OnResume":
                        OnResumeAnimateEnd(context);
                        break;
                    case "OnExit":
                        OnExitAnimateEnd(context);
                        break;
                    default:
                        LogUtil.LogError("SetAnimatorState failured:" + animatorLayer + " " + stateName);
                        break;
                }
            };

            // Example: an OnExit clip of 0.3 s registers a 0.3 s timer. A missing state or clip
            // gives 0, and the hook runs before this method returns.
            if (delay > 0)
            {
                animatorTimer = Timer.Register(delay, onStateEnd);
            }
            else
            {
                onStateEnd();
            }
        }

        /// <summary>
        /// 得到剪辑曲线长度
        /// </summary>
        /// <param name="clipName"></param>
        /// <returns></returns>
        protected float GetAnimationStateLenght(string clipName)
        {
            // Same lookup as GetAnimationLength; OnInit and PlayAnimation use this one.
            var clip = GetAnimatorClipInfo(clipName);
            if (clip != null)
            {
                return clip.length;
            }

            return 0;
        }

        private void ResetTimer()
        {
            if (animatorTimer != null)
            {
                animatorTimer.Cancel();
                animatorTimer = null;
            }
        }

        /// <summary>
        /// Layer -1 lets Unity pick the first layer holding that state. It returns the same-named
        /// clip's length, or 0 if none matches.
        /// </summary>
        protected float PlayAnimation(string stateName, int layerIndex = -1, float normalizedTime = 0f)
        {
            _animator.Play(stateName, layerIndex, normalizedTime);
            return GetAnimationStateLenght(stateName);
        }

        /// <summary>
        /// 播放界面进入音效
        /// </summary>
        /// <param name="delay"></param>
        protected void PlayFlyInAudioDelay(float delay = 0)
        {
            Invoke("PlayFlyInAudio", delay);
        }
        
        /// <summary>
        /// 播放界面退出音效
        /// </summary>
        /// <param name="delay"></param>
        protected void PlayFlyOutAudioDelay(float delay = 0)
        {
            Invoke("PlayFlyOutAudio", delay);
        }

        protected void PlayFlyInAudio()
        {
            AudioManager.PlayOneShot(eAudioId.audio_pause_in);
        }
        protected void PlayFlyOutAudio()
        {
            AudioManager.PlayOneShot(eAudioId.audio_pause_out);
        }

        protected void PlayBreathAnim(Transform rootTf, float timeScale)
        {
            if (rootTf != null)
            {
                // Scales rootTf to 1.1 over 1 s and then yoyos forever. timeScale sets the speed,
                // e.g. 2 makes each swing take 0.5 s.
                var seq = DOTween.Sequence();
                seq.Append(rootTf.DOScale(1.1f, 1f));
                seq.timeScale = timeScale;
                seq.SetLoops(-1, LoopType.Yoyo);
            }
            else
            {
                Debug.LogError("PlayBreathAnim error: ,rootTf is null");
            }
        }

        /// <summary>
        /// Unlike BaseView's version, this does not deactivate the GameObject before popping, so
        /// the OnExit state that Pop triggers plays on an active object.
        /// </summary>
        public override void UIPopSelf(UIType uIType)
        {
            Singleton<ContextManager>.Instance.Pop(uIType);
        }
    }
}
