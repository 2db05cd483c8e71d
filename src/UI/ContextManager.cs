/*
 * Keeps a stack of screen contexts and moves the matching views through their lifecycle as screens
 * are pushed and popped. Push pauses the current top view and enters the new one, or re-enters the
 * top view when the new context has the same class. Pop removes a context by UIType from anywhere
 * in the stack, exits its view, resumes the new top and announces that screen's cutout
 * configuration. After each change, refreshLayer puts the top view on ForwardUI and the others on
 * OutUI or ForwardUI, depending on the top screen's camera type. Views come from
 * UIManager.GetSingleUI, which creates them on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace UI
{
    public class ContextManager : Singleton<ContextManager>
    {
        /// <summary>
        /// Context most recently removed by Pop, still returned by GetPopPreContext after removal;
        /// nothing clears it.
        /// </summary>
        BaseContext popPreContext;
        /// <summary>
        /// Pending delayed cutout dispatch; each Pop cancels the previous one, so only the latest
        /// top screen's cutout is sent.
        /// </summary>
        Timer _timer;

        public static void PushContext(BaseContext context, bool isCallPause = true)
        {
            Singleton<ContextManager>.Instance.Push(context);
        }

        List<BaseContext> _contextStack = new List<BaseContext>();
        /// <summary>
        /// Layer indices are resolved by name once, when the singleton is built; NameToLayer gives
        /// -1 for an unknown layer.
        /// </summary>
        private int FORWARD_UI_LAYER = LayerMask.NameToLayer("ForwardUI");
        private int OUTUI = LayerMask.NameToLayer("OutUI");

        private ContextManager()
        {
        }

        public BaseContext GetPopPreContext()
        {
            return popPreContext;
        }


        void refreshLayer()
        {
            if (_contextStack.Count > 0)
            {
                var topContext = _contextStack[_contextStack.Count - 1];
                if (topContext != null)
                {
                    //栈里最上层的总是放到ForwardUI
                    var view = Singleton<UIManager>.Instance.GetSingleUI(topContext.ViewType);
                    var baseView = view.GetComponent<BaseView>();
                    baseView.gameObject.layer = FORWARD_UI_LAYER;
                }

                // Views below the top go to OutUI when the top screen uses the Overlay camera
                // type, otherwise to ForwardUI. Only each view's root GameObject layer changes,
                // not its children.
                for (int i = _contextStack.Count - 2; i >= 0; i--)
                {
                    var context = _contextStack[i];
                    var view = Singleton<UIManager>.Instance.GetSingleUI(context.ViewType);
                    var baseView = view.GetComponent<BaseView>();
                    if (topContext.ViewType.canvansConfig.cameraType == CameraType.Overlay)
                    {
                        baseView.gameObject.layer = OUTUI;
                    }
                    else
                    {
                        baseView.gameObject.layer = FORWARD_UI_LAYER;
                    }
                }
            }
        }

        public void Push(BaseContext nextContext)
        {
            var beforeContext = PeekOrNull();

            // Classes are compared with GetType, not UIType. A context of the same class as the
            // top is not added: the existing top context is re-entered and the new object is
            // dropped, so Push never stacks a context on one of its own class.
            if (beforeContext != null && beforeContext.GetType() == nextContext.GetType())
            {
                //相同界面，不进行后台交换处理
                var curView = Singleton<UIManager>.Instance.GetSingleUI(beforeContext.ViewType, true);
                var curBaseView = curView.GetComponent<BaseView>();
                curBaseView.SetContext(beforeContext);
                curBaseView.OnEnter(beforeContext);
                
                refreshLayer();
                return;
            }

            // A non-empty stack means beforeContext is the current top, and it is paused before
            // the new context goes on.
            if (_contextStack.Count != 0)
            {
                var curView = Singleton<UIManager>.Instance.GetSingleUI(beforeContext.ViewType);
                var curBaseView = curView.GetComponent<BaseView>();
                curBaseView.SetContext(beforeContext);
                curBaseView.OnPause(beforeContext);
            }

            // Added before the view is entered, so refreshLayer below sees the new context as the
            // top.
            _contextStack.Add(nextContext);

            var nextView = Singleton<UIManager>.Instance.GetSingleUI(nextContext.ViewType, true);
            var nextBaseView = nextView.GetComponent<BaseView>();
            nextBaseView.SetContext(nextContext);
            nextBaseView.OnEnter(nextContext);

            refreshLayer();
        }

        private BaseContext FindContext(UIType uIType)
        {
            // List.Find scans from the bottom, so with several contexts of one UIType the lowest
            // one is returned.
            return _contextStack.Find(s => s.ViewType == uIType);
        }

        /// <summary>
        /// With needResume false, the new top gets no OnResume or Overlay layer switch, but the
        /// cutout update and refreshLayer still run.
        /// </summary>
        public void Pop(UIType uIType, bool needResume = true)
        {
            BaseView popView = null;
            if (_contextStack.Count != 0)
            {
                var popContext = FindContext(uIType);
                if (popContext != null)
                {
                    popPreContext = popContext;

                    //从上下文栈中移除
                    _contextStack.Remove(popContext);
                    var view = Singleton<UIManager>.Instance.GetSingleUI(popContext.ViewType);

                    var baseView = view.GetComponent<BaseView>();
                    baseView.SetContext(popContext);
                    baseView.OnExit(popContext);
                    popView = baseView;
                }
            }

            // Runs even when no context matched uIType, so popping an absent type still resumes
            // the current top.
            if (_contextStack.Count != 0)
            {
                var lastContext = PeekOrNull();
                var view = Singleton<UIManager>.Instance.GetSingleUI(lastContext.ViewType);
                var baseView = view.GetComponent<BaseView>();
                baseView.SetContext(lastContext);
                if (needResume)
                {
                    baseView.OnResume(lastContext);
                    if (lastContext.ViewType.canvansConfig.cameraType == CameraType.Overlay)
                    {
                        baseView.gameObject.layer = FORWARD_UI_LAYER;
                    }
                }

                //需要在exit动画播放完成后切换card
                _timer?.Cancel();
                // When the popped view animates, the new top's cutout waits for the popped view's
                // OnExit clip length, e.g. 0.4 s; otherwise it is sent at once. The closure
                // captures lastContext, the top at pop time.
                if (popView is AnimateView animView)
                {
                    _timer = Timer.Register(animView.GetExitAnimationLength(), () =>
                            {
                                Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.UI_UPDATE_CUTOUT, new stUIEventParams()
                                {
                                    cutoutConfig_param1 = lastContext.ViewType.cutoutConfig
                                });
                            }
                        );
                }
                else
                {
                    Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.UI_UPDATE_CUTOUT, new stUIEventParams()
                    {
                        cutoutConfig_param1 = lastContext.ViewType.cutoutConfig
                    });
                }

                refreshLayer();
            }

            var afterContext = PeekOrNull();

            if (afterContext != null && afterContext.ViewType.canvansConfig.cameraType == CameraType.Overlay)
            {
                SetBanner(true);
            }
        }

        /// <summary>
        /// 获取第一个不是跳过的对象
        /// </summary>
        /// <returns></returns>
        public BaseContext PeekOrNull<T>()
        {
            // Walks from the top down and returns the first context that is not a T, e.g. stack
            // [A, B, T] gives B; null when all are T or the stack is empty.
            if (_contextStack.Count > 0)
            {
                for (int i = _contextStack.Count - 1; i >= 0; i--)
                {
                    var context = _contextStack[i];
                    if (!(context is T))
                    {
                        return context;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 获取栈最上面的界面信息
        /// </summary>
        /// <returns>The or null.</returns>
        public BaseContext PeekOrNull()
        {
            if (_contextStack.Count > 0)
            {
                return _contextStack[_contextStack.Count - 1];
            }

            return null;
        }

        /// <summary>
        /// TipsManager is cleared first. Each Pop resumes whatever is then on top, so screens lower
        /// in the stack get OnResume just before their own turn to be popped.
        /// </summary>
        public void PopAll(List<UIType> ignores = null)
        {
            MonoSingletionBase<TipsManager>.Instance.Clear();
            //逆序循环(提示系统由于界面本身销毁了，因为不符合描述。当栈内的东西存在的情况下，不应该再弹出提示)
            for (int i = _contextStack.Count - 1; i >= 0; i--)
            {
                var context = _contextStack[i];
                if (ignores == null || !ignores.Contains(context.ViewType))
                {
                    Pop(context.ViewType);
                }
            }
        }

        //判断上下文最顶层是否和穿入的类型统一
        public bool IsTargetContext(BaseContext context)
        {
            var ct = PeekOrNull();
            // True when the top context's class equals the argument's class or derives from it; an
            // empty stack gives false.
            return ct != null && (ct.GetType() == context.GetType() || ct.GetType().IsSubclassOf(context.GetType()));
        }

        public int GetCount()
        {
            return _contextStack.Count;
        }

        private void SetBanner(bool value)
        {
        }

        /// <summary>
        /// 提示一条通知消息
        /// </summary>
        public static void PushTip(string msg)
        {
            MonoSingletionBase<TipsManager>.Instance.Add(msg, 2f);
        }

        public static void HintNetError(string errMsg)
        {
            TipsManager.HintNetError(errMsg);
        }

        /// <summary>
        /// 是否有红包相关界面
        /// 红包游戏进行中、红包入口界面（除去飞红包界面）
        /// </summary>
        /// <returns></returns>
        public static bool HasRedPacketContext()
        {
            var contextStack = Singleton<ContextManager>.Instance._contextStack;
            for (int i = 0; i < contextStack.Count; i++)
            {
                BaseContext context = contextStack[i];
                // Looks through the whole stack, not only the top. It matches any RedBaseContext
                // except RedPackageFlyContext, and any BattleBaseContext.
                if ((context is RedBaseContext && !(context is RedPackageFlyContext)) || context is BattleBaseContext)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
