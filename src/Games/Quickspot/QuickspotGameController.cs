/*
 * Runs one round of a spot-the-difference game in which two GameItem pictures share one set of
 * spot rects, and itemDic records each spot's status by index, so a tap on either picture marks
 * that spot found on both. A paused one-second timer is created in Start and then resumed by
 * StartGame. Each tick, and each wrong tap, lowers gameTime through RefreshTime, and reaching zero
 * ends the round as a timeout. Finding the level's successCnt spots ends it as a win, after the
 * fly-in and finish effects. Guides highlight the first unfound spot: after level setup, after a
 * find while guideCount is positive, on the hint event, or after an idle period. Drags pan both
 * pictures, or pinch-zoom them together between scales 1 and 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using ixlenia;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Games.Quickspot
{
    public class QuickspotGameController : SingleSceneMonoSingleton<QuickspotGameController>
    {
        public Animator anim;
        public RectTransform clickErrObj;
        public CanvasGroup clickErrCG;
        public Canvas canvas;

        //是否强制引导
        private bool isForceGuide;

        // 是否正在引导
        private bool isGuideing;

        //是否检测无点击引导
        private bool isCheckUnInputGuide;

        /// <summary>
        /// Set only when a spot is found while IsGuideZoom holds; it then switches the guideZoom
        /// objects of both pictures on.
        /// </summary>
        private bool isGuideDoubleScale;
        /// <summary>
        /// Read from the level; when true, guides use HandGuideClick and show the guide mask,
        /// otherwise they use GuideClick.
        /// </summary>
        private bool isHand;

        //没有操作时长
        private float noClickGuideTime;

        //无操作引导次数
        private int noClickGuideCount;

        //引导次数
        private int guideCount;

        //引导s索引
        private int guideIndex = -1;


        /// <summary>
        /// Shown whenever SetHint(false) makes the real hint button non-interactable, and hidden
        /// again by SetHint(true).
        /// </summary>
        public HintButton fakeHint;
        public GameObject guideMaskGo;
        /// <summary>
        /// Set by a win in CheckComplete or by GameOver, and cleared only by StartGame or
        /// ResurgenceGame; while set, taps, wrong taps, drags and hints are ignored.
        /// </summary>
        private bool isOver;
        /// <summary>
        /// Set by the GAME_PAUSE message and cleared on a resume that passes the GameContext check;
        /// while set, UpdateGuide starts no idle guide.
        /// </summary>
        private bool isPause;

        /// <summary>
        /// Created once in InitTime and only paused or resumed afterwards, so ResetGame and
        /// ResurgenceGame reuse the same timer.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Remaining seconds; RefreshTime clamps it at 0.
        /// </summary>
        private int gameTime;
        /// <summary>
        /// Seconds removed for each wrong tap on the background.
        /// </summary>
        private int errRmTime;
        /// <summary>
        /// One instance reused for every time dispatch; its fields are overwritten on each
        /// RefreshTime call.
        /// </summary>
        private stUIEventParams timeParamsTemplate = new stUIEventParams();
        public GameClickPoint clickPoint;
        public GameItem item1;
        public GameItem item2;

        /// <summary>
        /// Collect sound per spot index; indices without an entry are looked up with
        /// score_collect_4 as the TryGet default.
        /// </summary>
        private Dictionary<int, eAudioId> itemAudioDic = new Dictionary<int, eAudioId>{
            {0,eAudioId.score_collect_0},
            {1,eAudioId.score_collect_1},
            {2,eAudioId.score_collect_2},
            {3,eAudioId.score_collect_3},
            {4,eAudioId.score_collect_4},
        };

        //如果不使用枚举enum，也可以直接创建一个 key 为 int类型，value 为ItemStatus类型的map 来保存状态，
        private Dictionary<int, ItemStatus> itemDic = new Dictionary<int, ItemStatus>();

        /// <summary>
        /// Count of spots found this round, used as the clickPoint slot for the next find;
        /// InitLevel resets it to 0.
        /// </summary>
        private int clickIndex;

        // 是否拖动了
        private bool isDrag;

        // 上一次双指缩放距离
        private float lastDistance;

        //最后的缩放
        private float lastScale;

        private Vector2 lastOnePos;
        private Vector2 lastTwoPos;
        /// <summary>
        /// Baseline for one-finger pan deltas, updated after every SingleDrag.
        /// </summary>
        private Vector2 lastSinglePos;
        /// <summary>
        /// Touch count recorded at the last OnBeginDrag; OnDrag compares it with the current count
        /// to detect fingers being added or lifted.
        /// </summary>
        private int lastTouchCount;
        public Slider slider;
        public InputField inputField;
        public Button btnToLevel;
        public RedPackageButton redPackageBtn;
        public Button btnMask;
        /// <summary>
        /// When this is null, ShowClickEffect creates nothing and never calls its finish callback.
        /// </summary>
        public GameObject clickEffectPrefab;

        // Start is called before the first frame update
        void Start()
        {
            // The timer must exist before StartGame, because StartTime resumes it.
            InitTime();
            StartGame();
        }

        /// <summary>
        /// 是否是引导关卡
        /// </summary>
        private bool IsGuideZoom
        {
            get
            {
                // Returns false, so with isForceGuide set the drag handlers return early and
                // CheckGuideStop has no effect.
                return false;
            }
        }

        /// <summary>
        /// Toggles the mask on both pictures together, keeping them in the same state.
        /// </summary>
        public void OnMaskClick()
        {
            item1.SwitchMask();
            item2.SwitchMask();
        }

        private void InitDebug()
        {
            btnToLevel.gameObject.SetActive(false);
         }

        private float lastZoomTime;
        private bool isZoom;


        /// <summary>
        /// Once isZoom is set and more than one real-time second has passed since lastZoomTime,
        /// calls CheckGuideStop and clears the flag; this is skipped during a forced guide.
        /// </summary>
        private void UpdateDebug()
        {
            if(isZoom)
            {
                if(isForceGuide && !IsGuideZoom)
                {
                    return;
                }

                if(Time.realtimeSinceStartup - lastZoomTime > 1)
                {
                    CheckGuideStop();
                    isZoom = false;
                }
            }
        }

        /// <summary>
        /// base.Awake runs first, then the listeners are added; OnStartUser is added later, in
        /// StartGame, and only when the user is not logged in.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            //游戏进入window
            Message.AddListener(MsgType.GAME_PLAY_STATE, OnGamePlayState);
            //注册hint按钮事件
            Singleton<HUIEventManager>.Instance.AddUIEventListener(enUIEventID.UI_Game_Hint, OnHintEvent);
            //重置按钮
            Singleton<HUIEventManager>.Instance.AddUIEventListener(enUIEventID.UI_Game_Reset, OnResetEvent);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Message.RemoveListener(MsgType.GAME_PLAY_STATE, OnGamePlayState);
            // Removed here as well because StartGame may have added it and OnStartUser may not
            // have run yet.
            Message.RemoveListener(ThirdInnerSdk.OPERATION.START_USER_ACCOUNT, OnStartUser);
            Singleton<HUIEventManager>.Instance.RemoveUIEventListener(enUIEventID.UI_Game_Hint, OnHintEvent);
            Singleton<HUIEventManager>.Instance.RemoveUIEventListener(enUIEventID.UI_Game_Reset, OnResetEvent);
        }

        private void Update()
        {
            // UpdateGuide runs every frame so the idle time is compared with noClickGuideTime
            // continuously.
            UpdateGuide();
            UpdateDebug();
        }

        /// <summary>
        /// A pause always stops the clock. A resume only restarts it when GameContext is the top
        /// context, so a resume under another screen leaves the clock stopped and isPause set.
        /// </summary>
        private void OnGamePlayState(object obj)
        {
            if (!(obj is MsgSubType))
            {
                return;
            }

            switch ((MsgSubType) obj)
            {
                case MsgSubType.GAME_PAUSE:
                {
                    isPause = true;
                    PauseTime();
                    break;
                }
                case MsgSubType.GAME_RESUME:
                {
                    if (Singleton<UI.ContextManager>.Instance.PeekOrNull() is GameContext)
                    {
                        //改变玩家输入点击时间为当前时间
                        Singleton<GameMgr>.Instance.ReInputRecord();
                        // The idle record is renewed first, so the time spent paused does not
                        // count as idle time and trigger a guide at once.
                        ResumeTime();
                        isPause = false;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// 提示按钮事件
        /// </summary>
        /// <param name="uiEvent"></param>
        private void OnHintEvent(HUIEvent uiEvent)
        {
            if (isOver)
            {
                return;
            }
            // Using the hint counts as input for the idle timer.
            Singleton<GameMgr>.Instance.ReInputRecord();
            MonoSingletionBase<AudioManager>.Instance.Play(eAudioId.hint, false, true);
            // With isCheckGuide false, this only picks the first unfound spot and schedules no
            // CheckGuide; StartGuide then shows that spot right away.
            WaitCheckGuideIndex(false,0.5f);
            StartGuide(false, 0, "btn_ad_hint");
        }

        private void OnResetEvent(HUIEvent uiEvent)
        {
            ResetGame();
        }

        /// <summary>
        /// The Dictionary indexer throws KeyNotFoundException for an index outside
        /// 0..rects.Length-1 of the current level.
        /// </summary>
        private ItemStatus Get(int index)
        {
            return itemDic[index];
        }

        /// <summary>
        /// The collect sound plays only on a change to Click; guide statuses and a reset to None
        /// stay silent.
        /// </summary>
        private void Set(int index, ItemStatus status)
        {
            itemDic[index] = status;
            if (status == ItemStatus.Click)
            {
                PlayAudio(index);
            }
        }

        private void PlayAudio(int index)
        {
            AudioManager.PlayOneShot(itemAudioDic.TryGet(index, eAudioId.score_collect_4));
        }

        /// <summary>
        /// 预加载
        /// </summary>
        public void Preload()
        {
        }

        /// <summary>
        /// 关卡卸载前销毁
        /// </summary>
        public void Unload()
        {
        }

        /// <summary>
        /// 开始游戏
        /// </summary>
        public void StartGame()
        {
            // Order matters here: the level and its state are built first, the red packet hooks
            // follow, and the clock starts last, so the first time event carries the new level's
            // gameTime.
            isOver = false;
            var level = Singleton<GameMgr>.Instance.GetCurLevelTo<GameConfigLevel>();
            InitLevel(level);
            MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketResumeUi(redPackageBtn);
            if(!ThirdInnerSdk.MonkeySDK.inst.isLogin)
            {
                // Removing before adding keeps repeated StartGame calls, such as from ResetGame,
                // from adding OnStartUser a second time.
                Message.RemoveListener(ThirdInnerSdk.OPERATION.START_USER_ACCOUNT, OnStartUser);
                Message.AddListener(ThirdInnerSdk.OPERATION.START_USER_ACCOUNT, OnStartUser);
            }
            MonoSingletionBase<RedPacketManager>.Instance.OnStageStart(level.uId, level.successCnt, Singleton<GameMgr>.Instance.GetGameMode);
            MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketCreateUi();
            StartTime();
        }

        /// <summary>
        /// 初始化关卡: both pictures with their spots, the found-spot row, the countdown, the
        /// wrong-tap penalty and the guide settings of the level; the guide starts 0.5 s later.
        /// </summary>
        private void InitLevel(GameConfigLevel level)
        {
            // Both pictures receive the same rects array, so a spot index refers to the same
            // difference on each picture.
            var rects = level.GetRects;
            item1.Init(rects, level.Get1ImgPath, level.groupName);
            item2.Init(rects, level.Get2ImgPath, level.groupName);
            clickPoint.Init(level.successCnt);
            itemDic.Clear();
            // Every spot starts as None, with keys 0 to rects.Length-1.
            for (int i = 0; i < rects.Length; i++)
            {
                itemDic[i] = ItemStatus.None;
            }
            clickIndex = 0;
            gameTime = level.gameTime;
            errRmTime = level.errRmTime;
            // Forced guiding needs both the level flag and the GameData setting for this game
            // type.
            isForceGuide = level.isGuide && GameData.Instance.IsForceGuide(GameType.QUICKSPOT);
            isHand = level.isHand;
            guideCount = level.guideCount;
            noClickGuideTime = level.noClickGuideTime;
            noClickGuideCount = level.noClickGuideCount;
            // A noClickGuideTime of 0 or less turns idle guides off for this level.
            isCheckUnInputGuide = noClickGuideTime > 0;
            isGuideing = false;
            guideIndex = -1;
            guideMaskGo.SetActive(false);
            // Without animation, so the new level appears at scale 1 straight away.
            ResetScale(false);
            SetHint(true);
            // Picks the first unfound spot and calls CheckGuide after 0.5 s.
            WaitCheckGuideIndex(true);
        }

        /// <summary>
        /// Runs once: it shows and resumes the red packet button if red packets are active, then
        /// removes itself.
        /// </summary>
        private void OnStartUser(object obj)
        {
            if(MonoSingletionBase<RedPacketManager>.Instance.IsRedPacketWorking())
            {
                 redPackageBtn.gameObject.SetActive(true);
                MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketResumeUi(redPackageBtn);
            }
            Message.RemoveListener(ThirdInnerSdk.OPERATION.START_USER_ACCOUNT, OnStartUser);
        }

        public void RemovePop()
        {
            if(Singleton<GameMgr>.Instance.autoUseHint)
            {
                Singleton<GameMgr>.Instance.DoHint("Click_Push");
            }
        }

        /// <summary>
        /// Maps the hint button's world position to the screen through the camera tagged uiCamera,
        /// then back to world space through the main camera, so the fake button sits over the real
        /// one on screen.
        /// </summary>
        public void SetFakeBtnPos(GameObject hintBtn)
        {
            var uiCam = Camera.allCameras.ToList().Find((c) => c.tag == "uiCamera");
            var pos = uiCam.WorldToScreenPoint(hintBtn.transform.position);
            fakeHint.transform.position = Camera.main.ScreenToWorldPoint(pos);
        }

        public void ResetGame()
        {
            //计时器重置
            PauseTime();
            // PauseTime comes first because StartGame resets gameTime from the level and then
            // resumes the same timer.
            StartGame();
        }

        private void GameOver(bool isTimeout)
        {
            isOver = true;
            PauseTime();
            // The level result is queued on the main thread 0.2 s later; isOver and the paused
            // clock block further play in the meantime.
            Loom.QueueOnMainThread(()=>{
                Singleton<GameMgr>.Instance.LevelComplete(isTimeout);
                },0.2f);
        }

        /// <summary>
        /// 复活
        /// </summary>
        public void ResurgenceGame(int addTime)
        {
            // Clearing isOver re-enables input. The added time is dispatched with the effect flag,
            // and the clock restarts.
            isOver = false;
            RefreshTime(addTime, true);
            ResumeTime();
        }

        private void InitTime()
        {
            // Each tick takes one second off through RefreshTime(-1); the timer is paused at once,
            // so the clock runs only after StartTime.
            timer = Timer.Register(1, () => { RefreshTime(-1); }, null, true, false, this);
            PauseTime();
        }

        private void StartTime()
        {
            ResumeTime();
            // RefreshTime with 0 only publishes the current time; if gameTime is already 0 the
            // round ends immediately.
            RefreshTime();
        }

        /// <summary>
        /// Adds the delta, clamps at 0, dispatches the time event and ends the round on zero. For
        /// example, with 3 s left and errRmTime 5, gameTime becomes -2 and is clamped to 0; the
        /// event carries 0 and -5, and then GameOver(true) runs.
        /// </summary>
        private void RefreshTime(int time = 0, bool isEffect = false)
        {
            gameTime += time;
            if (gameTime <= 0)
            {
                gameTime = 0;
            }

            timeParamsTemplate.int_param1 = gameTime;
            timeParamsTemplate.int_param2 = time;
            timeParamsTemplate.bool_param1 = isEffect;
            Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.Time_GamePlayTime, timeParamsTemplate);
            if (gameTime <= 0)
            {
                PauseTime();
                GameOver(true);
            }
        }

        private void ResumeTime()
        {
            Timer.Resume(timer);
        }

        private void PauseTime()
        {
            Timer.Pause(timer);
        }

        /// <summary>
        /// The real hint button is interactable exactly when value is true; the fake button shows
        /// the opposite state.
        /// </summary>
        public void SetHint(bool value)
        {
            Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.UI_Set_GameHitButtonInteractable,
            new stUIEventParams() { bool_param1 = value });
            fakeHint.gameObject.SetActive(!value);
            fakeHint.CheckStatus();
        }

        /// <summary>
        /// Counts found spots and compares them with the level's successCnt. When reached, it marks
        /// the round as over, stops the clock and disables the hint at once, so no further taps
        /// are counted and the time cannot run out while the finish effects play.
        /// </summary>
        private bool CheckComplete()
        {
            // Counts only Click statuses, so spots that are merely being guided do not count. With
            // successCnt 5 and four found spots, this returns false.
            int count = 0;
            foreach (var temp in itemDic)
            {
                if (temp.Value == ItemStatus.Click)
                {
                    count++;
                }
            }

            if (count < Singleton<GameMgr>.Instance.GetCurLevelTo<GameConfigLevel>().successCnt)
            {
                return false;
            }

            SetHint(false);
            isOver = true;
            PauseTime();
            return true;
        }

        /// <summary>
        /// Five tweens of 0.2 s each make a 1.0 s effect: fade in from alpha 0, tilt 20° one way,
        /// then the other, straighten, then fade out and hide. The callback runs when the sequence
        /// ends.
        /// </summary>
        private void ShowClickErrorEffect(TweenCallback callback)
        {
            var seq = DOTween.Sequence();
            seq.Append(clickErrCG.DOFade(1, 0.2f).OnStart(() =>
            {
                clickErrCG.alpha = 0;
                clickErrObj.gameObject.SetActive(true);
            }));
            seq.Append(clickErrObj.DORotate(Vector3.forward * 20, 0.2f));
            seq.Append(clickErrObj.DORotate(-Vector3.forward * 20, 0.2f));
            seq.Append(clickErrObj.DORotate(Vector3.zero, 0.2f));
            seq.Append(clickErrCG.DOFade(0, 0.2f).OnComplete(() => { clickErrObj.gameObject.SetActive(false); }));
            seq.onComplete = callback;
        }

        /// <summary>
        /// When zoom guiding is active, this hides the zoom hints on both pictures and, 0.2 s
        /// later, points a guide at the next unfound spot.
        /// </summary>
        private void CheckGuideStop()
        {
            if(IsGuideZoom)
            {
                item1.guideZoom.SetActive(false);
                item2.guideZoom.SetActive(false);
                WaitCheckGuideIndex(true, 0.2f);
            }
        }

        /// <summary>
        /// 拖动
        /// </summary>
        /// <param name="eventData"></param>
        public void OnDrag(PointerEventData eventData)
        {
            // The idle record is renewed before the isOver check, so dragging after the round ends
            // still counts as input.
            Singleton<GameMgr>.Instance.ReInputRecord();
            if (isOver)
            {
                return;
            }

            if(isForceGuide && !IsGuideZoom)
            {
                return;
            }

            // Mouse drags with no touches are ignored; panning and zooming read only Input
            // touches.
            if(Input.touchCount == 0)
            {
                return;
            }

            // A finger added or lifted in the middle of a drag starts it again from the fingers'
            // current positions, so the zoom or pan does not jump.
            if (Input.touchCount != lastTouchCount)
            {
                OnBeginDrag(eventData);
            }

            // With two or more fingers the drag is treated as a pinch, using only the first two
            // touches.
            if (Input.touchCount > 1)
            {
                DoubleDrag(Input.GetTouch(0).position, Input.GetTouch(1).position);
            }
            else
            {
                SingleDrag(Input.GetTouch(0).position);
            }
        }

        /// <summary>
        /// Stores the baselines the drag deltas are measured from: two finger positions and their
        /// distance for a pinch, or one position for a pan. isDrag blocks taps until OnEndDrag.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            Singleton<GameMgr>.Instance.ReInputRecord();
            if(isForceGuide && !IsGuideZoom)
            {
                return;
            }
            isDrag = true;
            lastTouchCount = Input.touchCount;
            if (Input.touchCount > 1)
            {
                lastOnePos = Input.GetTouch(0).position;
                lastTwoPos = Input.GetTouch(1).position;
                lastDistance = Vector2.Distance(lastOnePos, lastTwoPos);
            }
            else if (Input.touchCount > 0)
            {
                lastSinglePos = Input.GetTouch(0).position;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if(isForceGuide && !IsGuideZoom)
            {
                return;
            }
            // Clearing isDrag lets taps on spots and the background count again.
            isDrag = false;
            Singleton<GameMgr>.Instance.ReInputRecord();
            CheckGuideStop();
        }

        /// <summary>
        /// Pans both pictures by the same screen delta. For example, a move from (100,200) to
        /// (110,195) shifts each picture by (10,-5).
        /// </summary>
        public void SingleDrag(Vector2 onePos)
        {
            Singleton<GameMgr>.Instance.ReInputRecord();
            var distance = onePos - lastSinglePos;
            item1.SetMove(distance);
            item2.SetMove(distance);
            lastSinglePos = onePos;
        }

        /// <summary>
        /// 双指拖动
        /// </summary>
        private void DoubleDrag(Vector2 onePos, Vector2 twoPos)
        {
            Singleton<GameMgr>.Instance.ReInputRecord();
            var distance = Vector2.Distance(onePos, twoPos);
            var tempScale = (distance - lastDistance) / 100;
            SetScale(tempScale * 0.5f + lastScale, true);
            lastDistance = distance;
        }

        private void SetScale(float scale, bool isAnim)
        {
            Singleton<GameMgr>.Instance.ReInputRecord();
            // The scale is clamped to 1..3, and the clamped value is stored. For example, a
            // request of 3.4 sets both pictures, and lastScale, to 3.
            scale = Mathf.Clamp(scale, 1f, 3f);
            item1.SetScale(scale, isAnim);
            item2.SetScale(scale, isAnim);
            lastScale = scale;
        }

        private void ResetScale(bool isAnim)
        {
            SetScale(1, isAnim);
        }

        /// <summary>
        /// 点击了背景
        /// </summary>
        public void OnClickError(Vector2 position)
        {
            // Wrong taps are not penalised during a drag, after the round ends or during a forced
            // guide.
            if (isOver || isDrag || isForceGuide)
            {
                return;
            }
            //两次点击间隔必须大于0.2s（屏蔽屏幕多点 判断了）
            if (Singleton<GameMgr>.Instance.GetUpInputIntervalTime() <= 0.2f)
            {
                return;
            }
            Singleton<GameMgr>.Instance.ReInputRecord();
            MonoSingletionBase<AudioManager>.Instance.Play(eAudioId.click_err, false, true);

            Vector2 localPosition;
            // Converts the screen tap into the canvas's local space through the canvas camera, so
            // the error marker appears under the finger.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                canvas.transform as RectTransform, position,
                canvas.worldCamera, out localPosition);
            clickErrObj.localPosition = localPosition;
            clickErrObj.gameObject.SetActive(true);
            ShowClickErrorEffect(() => { });
            //时间减少
            RefreshTime(-errRmTime, true);
        }

        public void OnClick(int index, BtnItme clickBtn)
        {
            Debug.LogFormat("KKKKKKK   {0} {1}",index,clickBtn);

            //改变玩家输入点击时间为当前时间
            Singleton<GameMgr>.Instance.ReInputRecord();
            // The idle record is renewed before this guard, so taps during a drag or after the
            // round still reset the idle time.
            if (isOver || isDrag )
            {
                return;
            }
            var status = Get(index);
            // A repeat tap on a found spot does nothing, so each spot is counted and voiced only
            // once.
            if(status == ItemStatus.Click)
            {
                return;
            }
            // Tapping the guided spot ends that guide and hides its mask.
            if(status == ItemStatus.GuideClick || status == ItemStatus.HandGuideClick)
            {
                isGuideing = false;
                SetGuideMask(false);
            }

            Set(index, ItemStatus.Click);


            var item1Btn = item1.Get(index); 
            var item2Btn = item2.Get(index);
            var fromPos = clickPoint.GetPos(clickIndex);
            // Both pictures show the found effect; the flag is true only for the button that was
            // actually tapped.
            item1Btn.ShowClickEffect(clickBtn == item1Btn, fromPos);
            item2Btn.ShowClickEffect(clickBtn == item2Btn, fromPos);

            //是否完成
            bool isGameOver = CheckComplete();
            MonoSingletionBase<RedPacketManager>.Instance.OnSpotItemClickItem(index, Singleton<GameMgr>.Instance.GetCurLevelTo<GameConfigLevel>().successCnt);
            //特效播放完毕之后再闪烁
            var preClickIndex = clickIndex;
            // The circling path is used only for the winning find; the finish effect and GameOver
            // wait for the fly-in to complete.
            ShowClickEffect(
                0.5f,
                clickBtn.transform.position, clickPoint.GetPos(clickIndex), isGameOver, () => {
                    clickPoint.SetIsOn(preClickIndex, true);
                    if (isGameOver) {
                        clickPoint.ShowEffect(() => {
                            GameOver(false);
                        },
                        (i) => PlayAudio(i));
                        item1.ShowOverEffect();
                        item2.ShowOverEffect();
                    }
                }
            );

            //点击位置索引累加
            clickIndex++;
            // Every find zooms both pictures back to scale 1 with animation.
            ResetScale(true);

            if (!isGameOver)
            {
                if(IsGuideZoom)
                {
                    isGuideDoubleScale = true;
                    item1.guideZoom.SetActive(isGuideDoubleScale);
                    item2.guideZoom.SetActive(isGuideDoubleScale);
                    SetGuideMask(false);
                }
                else if (guideCount > 0 && !isGuideing)
                {
                    WaitCheckGuideIndex(true);
                }
                else
                {
                    if(guideIndex != -1)
                    {
                        StopGuide(guideIndex);
                    }
                    SetHint(true);
                }
            }
            else
            {
                // StopGuide only acts if guideIndex is still in a guide status; it returns early
                // if the found spot was the guided one.
                if(guideIndex != -1)
                {
                    StopGuide(guideIndex);
                }
                SetHint(false);
            }
        }

        public void ShowClickEffect(float moveTime, Vector3 fromPos, Vector3 targetPos, bool hasCircle, Action onFinish)
        {
            if (clickEffectPrefab != null)
            {
                // The particle system is set to loop and restarted, so it keeps emitting for the
                // whole flight.
                var clickEffect = Instantiate(clickEffectPrefab);
                ParticleSystem ps = clickEffect.GetComponent<ParticleSystem>();
                ps.loop = true;
                ps.Stop();
                ps.Play(true);
                clickEffect.transform.position = fromPos;
                if(!hasCircle)
                {
                    // Straight linear flight over moveTime; onFinish is cleared after its call so
                    // it runs once, and the effect object is destroyed 0.5 s later.
                    clickEffect.transform.DOMove(targetPos, moveTime).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        onFinish?.Invoke();
                        onFinish = null;
                        Destroy(clickEffect, 0.5f);
                    });
                }
                else
                {
                    // The circle has radius 1 with 12 points, 30° apart through integer division.
                    // Its centre is fromPos shifted half a radius towards x = 0, so x = -2 becomes
                    // -1.5; x = 0 stays put and is treated as the right side.
                    var r = 1f;
                    var circleCnt = 12;
                    var pathVecList = new List<Vector3>();
                    var angleItem = 360 / circleCnt;
                    var left = fromPos.x < 0;
                    if (fromPos.x < 0)
                    {
                        fromPos.x += r / 2;
                    }
                    else if(fromPos.x>0)
                    {
                        fromPos.x -= r / 2;
                    }
                    for (int i = 0; i < circleCnt ; i++)
                    {
                        var p = fromPos + Vector3.up * r;
                        if(!left)
                        { 
                            // Each point starts one unit above the centre and is rotated about the
                            // z axis; the two sides step through their angles in opposite
                            // directions.
                            p = GameUtil.V3RotateAround(p, angleItem * i - 90f, fromPos, Vector3.forward);
                        }
                        else
                        {
                            p = GameUtil.V3RotateAround(p, 90 - angleItem * i, fromPos, Vector3.forward);
                        }
                        pathVecList.Add(p);
                    }
                    // The circle takes moveTime and the flight to the slot another moveTime, so
                    // with 0.5 the winning effect lasts 1 s before onFinish.
                    clickEffect.transform.DOPath(pathVecList.ToArray(), moveTime, PathType.Linear, PathMode.Full3D, 10).OnComplete(
                        () =>
                        {

                            clickEffect.transform.DOMove(targetPos, moveTime).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                onFinish?.Invoke();
                                onFinish = null;
                                Destroy(clickEffect, 0.5f);
                            });
                        }
                        );
                  
                }
            }
        }

        public void OnExit(PointerEventData eventData)
        {
            // 鼠标移动到ui界面之外
        }

        /// <summary>
        /// Uses the current guideIndex, so that index must be chosen before the mask is shown.
        /// </summary>
        private void SetGuideMask(bool value)
        {
            guideMaskGo.SetActive(value);
            item1.SetGuideMask(guideIndex, value);
            item2.SetGuideMask(guideIndex, value);
        }

        /// <summary>
        /// 更新引导
        /// </summary>
        private void UpdateGuide()
        {
            //无点击引导
            if (isCheckUnInputGuide)
            {
                // A noClickGuideCount of 0 disables idle guides; a negative count is never
                // decremented and so allows unlimited idle guides.
                if (noClickGuideCount == 0 || isForceGuide || isGuideing || isPause)
                {
                    return;
                }

                //倒数第二个位置的时候不进行无操作引导
                if (guideIndex >= itemDic.Count -1)
                {
                    return;
                }

                // StartGuide renews the idle record and sets isGuideing, so this does not fire
                // again on the next frame.
                if (Singleton<GameMgr>.Instance.GetUpInputIntervalTime() > noClickGuideTime)
                {
                    WaitCheckGuideIndex(false);
                    StartGuide(isHand, 2, "UpdateGuide");
                    if (noClickGuideCount > 0)
                    {
                        noClickGuideCount--;
                    }
                }
            }
        }

        /// <summary>
        /// Called by name through Invoke, so renaming this method silently stops the delayed
        /// guides.
        /// </summary>
        private void CheckGuide()
        {
            if (isGuideing)
            {
                return;
            }

            if (guideCount > 0 || isForceGuide)
            {
                StartGuide(isHand, 0,"CheckGuide");
            }
        }

        /// <summary>
        /// 特效播放完后以后查找，指定索引位置，然后设置特效
        /// </summary>
        /// <param name="delay"></param>
        private void WaitCheckGuideIndex(bool isCheckGuide, float delay = 0.5f)
        {
            //重置指引位置
            foreach (var temp in itemDic)
            {
                if (temp.Value == ItemStatus.None)
                {
                    guideIndex = temp.Key;
                    break;
                }
            }
            //满足播放条件就播放
            if (isCheckGuide)
            {
                // The delay lets the found-spot effects play before the next guide appears.
                Invoke("CheckGuide", delay);
            }
        }

        // 获取下一个点击按钮的索引
        private bool StartGuide(bool isHand, float duration, string source)
        {
            if (guideIndex != -1)
            {
                var status = Get(guideIndex);
                if(status == ItemStatus.Click)
                {
                    return false;
                }
                if(isForceGuide)
                {
                    // guideCount is used up only by forced guides; normal guides leave it
                    // unchanged.
                    guideCount--;
                }
                Singleton<GameMgr>.Instance.ReInputRecord();
                item1.Get(guideIndex).ShowGuide(isHand, duration);
                item2.Get(guideIndex).ShowGuide(isHand, 0);
                // 每次指引都直接还原
                if(!IsGuideZoom)
                {
                    // The view returns to scale 1 on every guide, so the highlighted spot is in
                    // its unzoomed position.
                    ResetScale(true);
                }

                if(isHand)
                {
                    Set(guideIndex, ItemStatus.HandGuideClick);
                    SetGuideMask(true);
                    // 放大了大于1倍以后，将某个点做为指引的时候会显示不出来，需要往左上角移动
                    if (lastScale > 1)
                    {
                        item1.Move(guideIndex, 0.5f);
                        item2.Move(guideIndex, 0.5f);
                    }
                }
                else
                {
                    SetGuideMask(true);
                    Set(guideIndex, ItemStatus.GuideClick);
                }
                // The hint stays disabled while a guide is showing, and the fake button takes its
                // place.
                SetHint(false);
                isGuideing = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Acts only on spots in GuideClick or HandGuideClick status. It stops both pictures' guide
        /// visuals, hides the mask and returns the spot to None so it can be guided again.
        /// </summary>
        public void StopGuide(int index)
        {
            if(Get(index) == ItemStatus.HandGuideClick)
            {
                SetGuideMask(false);
            }
            else if (Get(index) != ItemStatus.GuideClick)
            {
                return;
            }
            Singleton<GameMgr>.Instance.ReInputRecord();
            item1.Get(index).StopGuide();
            item2.Get(index).StopGuide();
            SetGuideMask(false);
            isGuideing = false;
            Set(index, ItemStatus.None);
        }
    }
}
