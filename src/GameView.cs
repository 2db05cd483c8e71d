/*
 * Runs the in-game HUD: a countdown display, back and pause buttons, and a hint button whose state
 * is driven by UI events. The timer and hint-button listeners live from OnInit to OnDestroy. The
 * game-completed listener lives only between OnEnter and OnExit. Back and pause click handlers are
 * attached after the enter animation and on resume, and removed on exit and pause. When a game
 * completes, the view pops itself and, 0.5 s later on the main thread, shows a level-complete ad
 * unless the game timed out, then pushes a LevelCompleteContext built from the event's parameters.
 */
using DG.Tweening;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class GameView : AnimateView
{
    public Button btnBack;
    public Button btnHint;
    public Button btnPause;
    public HintButton hint;
    private bool isHintedTimesUp;
    public GameObject gameBtns;
    public Text txtTitle;
    public Text txtTime;
    private Color timeColor;

    /// <summary>
    /// Registers three HUD listeners for the view's whole lifetime; OnDestroy removes exactly these
    /// three, so a listener added here needs a matching removal there.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        // The title's colour is stored as the resting colour that the timer text returns to after
        // each red flash, and whenever time is above 30.
        timeColor = txtTitle.color;
        isHintedTimesUp = false;
        Singleton<HUIEventManager>.Instance.
            AddUIEventListener(enUIEventID.Time_GamePlayTime, OnGamePlayTime);
        Singleton<HUIEventManager>.Instance.
            AddUIEventListener(
                enUIEventID.UI_Set_GameHitButtonInteractable, OnSetGameHitButtonInteractable);
        Singleton<HUIEventManager>.Instance.
            AddUIEventListener(
                enUIEventID.UI_Set_GameHintButtonEnable, OnSetGameHitButtonEnable);
        MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketCreateUi();
    }

    /// <summary>
    /// Example: 31 with no effect flag sets the plain colour and clears the tip flag; 30 pushes the
    /// times-up tip once and flashes red; 29 flashes red again without a second tip; 45 with the
    /// effect flag flashes and pulses but leaves the tip flag as it was.
    /// </summary>
    private void OnGamePlayTime(HUIEvent uiEvent)
    {
        bool isEffect = uiEvent.m_eventParams.bool_param1;
        int leftTime = uiEvent.m_eventParams.int_param1;
        txtTime.text = GameUtil.Time.GetTimeStrToMMSS(uiEvent.m_eventParams.int_param1);
        if(leftTime<=30||isEffect)
        {
            if (leftTime <= 30 && !isHintedTimesUp)
            {
                TimesUpContext.PushTip();
                isHintedTimesUp = true;
            }
            // Fades to red over 0.3 s, then back to the stored colour over 0.15 s.
            txtTime.DOColor(Color.red, 0.3f).OnComplete(()=>
            {
                txtTime.DOColor(timeColor, 0.15f);
            });
        }
        else
        {
            // Clearing the flag lets the times-up tip fire again if the time later falls to 30 or
            // below.
            isHintedTimesUp = false;
            txtTime.color = timeColor;
        }

        if(isEffect)
        {
            // The effect flag also pulses the timer to 1.2x scale over 0.3 s and back over 0.15 s.
            txtTime.transform.DOScale(Vector3.one*1.2f, 0.3f).OnComplete(() =>
             {
                 txtTime.transform.DOScale(Vector3.one, 0.15f);
             });
        }
    }

    private void OnDestroy()
    {
        // The manager is checked first because the destroy can run when no RedPacketManager
        // instance exists.
        if(MonoSingletionBase<RedPacketManager>.Instance)
        {
            MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketDestroyUi();
        }
        Singleton<HUIEventManager>.Instance.
          RemoveUIEventListener(enUIEventID.Time_GamePlayTime, OnGamePlayTime);
        Singleton<HUIEventManager>.Instance.
            RemoveUIEventListener(
                enUIEventID.UI_Set_GameHitButtonInteractable, OnSetGameHitButtonInteractable);
        Singleton<HUIEventManager>.Instance.
            RemoveUIEventListener(
                enUIEventID.UI_Set_GameHintButtonEnable, OnSetGameHitButtonEnable);
    }

    public override void OnEnter(BaseContext context)
    {
        gameBtns.SetActive(true);
        SetActive(true);
        InitUI(context);
        base.OnEnter(context);
        // Completion is handled only while this view is entered; OnExit removes the listener.
        Singleton<HUIEventManager>.Instance.
            AddUIEventListener(
                enUIEventID.UI_Game_Completed, OnGameCompleted);
    }

    public override void OnExit(BaseContext context)
    {
        Singleton<HUIEventManager>.Instance.
            RemoveUIEventListener(
                enUIEventID.UI_Game_Completed, OnGameCompleted);
        MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketPauseUi();
        RemoveButtonsEvent();
        base.OnExit(context);
    }

    protected override void OnEnterAnimateEnd(BaseContext context)
    {
        // Click handlers are attached only once the enter animation has finished, so taps during
        // the animation do nothing.
        InitButtonsEvent();
        base.OnEnterAnimateEnd(context);
    }

    protected override void OnExitAnimateEnd(BaseContext context)
    {
        base.OnExitAnimateEnd(context);
        SetActive(false);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketPauseUi();
        RemoveButtonsEvent();
        // Game logic is told about the pause through the message bus; OnResume sends the matching
        // resume.
        Message.Send(MsgType.GAME_PLAY_STATE,MsgSubType.GAME_PAUSE);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketResumeUi(Games.Quickspot.QuickspotGameController.Instance.redPackageBtn);
        InitButtonsEvent();
        Message.Send(MsgType.GAME_PLAY_STATE, MsgSubType.GAME_RESUME);
    }

    private void InitUI(BaseContext context)
    {
        // Expects a GameContext; any other context makes the cast null and the title access
        // throws.
        txtTitle.text = (context as GameContext).title;
        if(string.IsNullOrEmpty(txtTitle.text))
        {
            txtTitle.text = Singleton<GameMgr>.Instance.GetGameName;
        }
        // The hint button is hidden on the first level (index 0); pause and back are shown only
        // when the current game info has IsGuide set.
        btnHint.gameObject.SetActive(Singleton<GameMgr>.Instance.currentLevelIndex != 0);
        btnPause.gameObject.SetActive(Singleton<GameMgr>.Instance.GetCurPrefsGameInfo.IsGuide);
        btnBack.gameObject.SetActive(Singleton<GameMgr>.Instance.GetCurPrefsGameInfo.IsGuide);
        hint.CheckStatus();
    }

    private void InitButtonsEvent()
    {
        // Removing first keeps repeated calls (after the enter animation and on every resume) from
        // stacking duplicate listeners.
        RemoveButtonsEvent();
        btnBack.onClick.AddListener(OnBtnBackClicked);
        btnPause.onClick.AddListener(OnBtnPauseClicked);
    }

    private void RemoveButtonsEvent()
    {
        btnBack.onClick.RemoveListener(OnBtnBackClicked);
        btnPause.onClick.RemoveListener(OnBtnPauseClicked);
    }

    private void OnBtnPause()
    {

    }

    public void OnBtnBackClicked()
    {
        // Asks the player to confirm quitting, warning that the current level's progress is lost;
        // BackHome is passed as the confirm callback.
        DialogContext.PushExitAffirm("", "确定退出游戏吗? 当前关卡的进度将失去。", BackHome);
    }

    private void BackHome()
    {
        Singleton<GameMgr>.Instance.BackHome(source);
    }

    public void OnBtnPauseClicked()
    {
        Singleton<UI.ContextManager>.Instance.Push(new PauseContext());
        // The analytics event carries the level, the game type name and the seconds since startup
        // as a string.
        ThirdSdk.ThirdSDK.inst.SendAnalyticsEvent("game_pause", new System.Collections.Generic.Dictionary<string, object>
          {
              { "level",Singleton<GameMgr>.Instance.CurrentLevel },
              {"game", Singleton<GameMgr>.Instance.gameType.ToString() },
              { "time",string.Format("{0}",Time.realtimeSinceStartup) },
           });
    }

    private void OnSetGameHitButtonInteractable(HUIEvent hUIEvent)
    {
        SetBtnHintStatu(hUIEvent.m_eventParams.bool_param1);
    }

    private void OnSetGameHitButtonEnable(HUIEvent hUIEvent)
    {
        SetButtonsEnable(hUIEvent.m_eventParams.bool_param1);
    }

    private bool HandleGameComplete(bool isTimeout, HUIEvent hUIEvent)
    {
        stUIEventParams p = hUIEvent.m_eventParams;
        // Parameter mapping: int_param1 is the world id, int_param2 the level index, bool_param1
        // whether a new level was completed.
        Singleton<UI.ContextManager>.Instance.Push(new LevelCompleteContext(p.gameType, p.int_param1, p.int_param2, p.bool_param1)
        {
            title = txtTitle.text,
            isTimeout = isTimeout,
        });
        return isTimeout;
    }

    private void OnGameCompleted(HUIEvent hUIEvent)
    {
        UIPopSelf();
        // The event is copied so the delayed callback works on its own object holding the same id
        // and parameters.
        HUIEvent _event = new HUIEvent
        {
            m_eventID = hUIEvent.m_eventID,
            m_eventParams = hUIEvent.m_eventParams
        };
        Loom.QueueOnMainThread(delegate {
            bool isTimeout = _event.m_eventParams.bool_param2;
            // bool_param2 marks a timeout; a win shows the "pos3_full" ad first and pushes the
            // result screen from its callback, a timeout pushes it directly.
            if(!isTimeout)
            {
                ThirdSdk.ThirdSDK.inst.TipLevelCompleteShowAd(Singleton<GameMgr>.Instance.GetCurLevel.uId, true, "pos3_full", delegate {
                    isTimeout = HandleGameComplete(isTimeout, _event);
                }, null);
            }
            else
            {
                isTimeout = HandleGameComplete(isTimeout, _event);
            }

        }, 0.5f);

    }

    private void Update()
    {
        // The isOpenExit check keeps repeated Escape presses from opening a second exit dialog.
        if (!DialogContext.isOpenExit && Input.GetKeyDown(KeyCode.Escape))
        {
            OnBtnBackClicked();
        }
    }

    private void SetBtnHintStatu(bool status)
    {
        // The fake button is placed over the hint button before its interactable and visible state
        // change together.
        Games.Quickspot.QuickspotGameController.Instance.SetFakeBtnPos(btnHint.gameObject);
        btnHint.interactable = status;
        btnHint.gameObject.SetActive(status);
    }

    private void SetButtonsEnable(bool enable)
    {
        btnHint.gameObject.SetActive(enable);
        btnHint.enabled = enable;
    }
}
