/*
 * Static shortcuts between game code and the UI through the HUIEventManager singleton. Paired Add
 * and Remove methods register handlers for fixed button events: hint, reset, undo and skipping the
 * newbie guide. The dispatch methods send UI events that enable, disable, show or hide game view
 * buttons. Every call goes to Singleton<HUIEventManager>.Instance, so listeners registered here
 * and events dispatched here meet in that one manager. A handler added here should be removed with
 * the matching Remove method for the same event id.
 */
using UnityEngine;
using UI.Tools;
/// <summary>
/// UI-Game通信
/// </summary>
public class HUIEventHelper
{
        /// <summary>
        /// 添加界面UI事件监听
        /// </summary>
        public static void AddUIEventListener(enUIEventID eventID, HUIEventManager.OnUIEventHandler onUIEventHandler)
        {
                // All listener registration funnels through this call, keyed only by event id.
                Singleton<HUIEventManager>.Instance.AddUIEventListener(eventID, onUIEventHandler);
        }

        /// <summary>
        /// 移除界面UI事件监听
        /// </summary>
        public static void RemoveUIEventListener(enUIEventID eventID, HUIEventManager.OnUIEventHandler onUIEventHandler)
        {
                Singleton<HUIEventManager>.Instance.RemoveUIEventListener(eventID, onUIEventHandler);
        }

        /// <summary>
        /// 监听Hint回调
        /// </summary>
        /// <param name="onUIEventHandler">On UI event handler.</param>
        public static void AddHintListener(HUIEventManager.OnUIEventHandler onUIEventHandler)
        {
                // The hint, reset, skip-guide and undo wrappers differ only in the fixed event id
                // they pass.
                AddUIEventListener(enUIEventID.UI_Game_Hint, onUIEventHandler);
        }

        /// <summary>
        /// 移除hint监听
        /// </summary>
        /// <param name="onUIEventHandler">On UI event handler.</param>
        public static void RemoveHintListener(HUIEventManager.OnUIEventHandler onUIEventHandler)
        {
                RemoveUIEventListener(enUIEventID.UI_Game_Hint, onUIEventHandler);
        }

        /// <summary>
        /// 监听重置游戏按钮
        /// </summary>
        /// <param name="onUIEventHandler">On UI event handler.</param>
        public static void AddResetListener(HUIEventManager.OnUIEventHandler onUIEventHandler)
        {
                AddUIEventListener(enUIEventID.UI_Game_Reset, onUIEventHandler);
        }

        /// <summary>
        /// 移除重置游戏监听
        /// </summary>
        /// <param name="onUIEventHandler">On UI event handler.</param>
        public static void RemoveResetListener(HUIEventManager.OnUIEventHandler onUIEventHandler)
        {
                RemoveUIEventListener(enUIEventID.UI_Game_Reset, onUIEventHandler);
        }

        public static void AddSkipGuideListener(HUIEventManager.OnUIEventHandler onUIEventHandler)
        {
                AddUIEventListener(enUIEventID.UI_Skip_NewbieGuide, onUIEventHandler);
        }

        public static void RemoveSkipGuideListener(HUIEventManager.OnUIEventHandler onUIEventHandler)
        {
                RemoveUIEventListener(enUIEventID.UI_Skip_NewbieGuide, onUIEventHandler);
        }

        public static void DisableGameViewButtons()
        {
                Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.UI_Disable_GameViewButtons);
        }

        /// <summary>
        /// 设置游戏Hint按钮是否接受事件
        /// </summary>
                public static void SetGameHintButtonEnable(bool isEnable)
                {
                        // Receivers must read the flag from bool_param1, the only field set on the
                        // parameters.
                        Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.UI_Set_GameHitButtonInteractable, new stUIEventParams { bool_param1 = isEnable });
                }

                public static void SetGameHintButtonVisible(bool isEnable)
                {
                        // Sends the flag under UI_Set_GameHintButtonEnable, a different event id
                        // from the one SetGameHintButtonEnable uses, again carrying the flag in
                        // bool_param1.
                        Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.UI_Set_GameHintButtonEnable, new stUIEventParams { bool_param1 = isEnable });
                }

        /// <summary>
        /// 通知UI显示Undo按钮
        /// start/load/reload 需要0.1s延迟显示
        /// </summary>
        /// <param name="delay">Delay time.</param>
                public static void ShowGameUndoButton(float delay = 0.1f)
                {
                        // The dispatch runs when the timer fires after delay seconds, not during
                        // this call, so the undo button is not yet enabled when this method
                        // returns.
                        Timer.Register(delay, () =>
                        {
                                Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.UI_Enable_GameViewUndoButton);
                        }, null, false, false, null);
                }

        /// <summary>
        /// 监听undo回调
        /// </summary>
        /// <param name="onUIEventHandler">On UI event handler.</param>
        public static void AddUndoListener(HUIEventManager.OnUIEventHandler onUIEventHandler)
        {
                AddUIEventListener(enUIEventID.UI_Game_Undo, onUIEventHandler);
        }

        /// <summary>
        /// 移除undo监听
        /// </summary>
        /// <param name="onUIEventHandler">On UI event handler.</param>
        public static void RemoveUndoListener(HUIEventManager.OnUIEventHandler onUIEventHandler)
        {
                RemoveUIEventListener(enUIEventID.UI_Game_Undo, onUIEventHandler);
        }
        /// <summary>
        /// 派发 UI事件
        /// </summary>
        /// <param name="enUIEventID">En UIE vent I.</param>
                public static void DispatchUIEvent(enUIEventID enUIEventID)
                {
                        // General entry point for events without parameters, such as the
                        // UI_Disable_GameViewButtons event sent by DisableGameViewButtons.
                        Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID);
                }
}
