/*
 * Shows the end-of-level screen for a win or a timeout, and offers next level, restart, or
 * continue after a rewarded video. OnEnter wires the three buttons, plays the result audio and
 * particles, lowers music, and saves game data and prefs. When the enter animation ends, it grants
 * coins and, 0.1 s later, shows and resumes the red-packet button. Each button action locks all
 * three buttons through switchBtns. Next-level sets isNextLevel and pops; OnExitAnimateEnd then
 * starts the next level.
 */
using DG.Tweening;
using ThirdInnerSdk;
using ThirdSdk;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Carries the result into LevelCompleteView; title and isTimeout are set by the sender after
/// construction.
/// </summary>
public class LevelCompleteContext : UI.BaseContext
{
    public int WorldId;
    public int LevelIndex;
    public bool CompletedNewLevel;
    public GameType GameType;
    public string title;
    public bool isTimeout;

    public LevelCompleteContext(GameType gameType, int worldId, int levelIndex, bool completedNewLevel)
        : base(UI.UIType.LevelCompleteView)
    {
        GameType = gameType;
        this.WorldId = worldId;
        this.LevelIndex = levelIndex;
        this.CompletedNewLevel = completedNewLevel;
    }
}

public class LevelCompleteView : UI.AnimateView
{
    private LevelCompleteContext context;
    private static float AD_DELAY = 0.3f;
    private static float AD_DELAY_DEFAULT = 0f;
    private static float AD_DELAY_CHANCE = 0.1f;
    public ParticleSystem overParticle;
    public RedPackageButton redPackageBtn;
    public Button btnNext;
    public Button btnReStart;
    public Button btnAdContinueGame;
    public Text txtLevelName;
    public GameObject succeedGo;
    public GameObject failedGo;
    private bool isNextLevel;

    public override void OnEnter(UI.BaseContext context)
    {
        base.OnEnter(context);
        this.context = context as LevelCompleteContext;
        isNextLevel = false;
        SetActive(true);
        Init();
        btnNext.onClick.AddListener(OnNextClick);
        btnReStart.onClick.AddListener(OnRestartClick);
        btnAdContinueGame.onClick.AddListener(OnAdContinueGame);
        PlayAnimation("OnEnter", -1, 0f);
        if(!this.context.isTimeout)
        {
            AudioManager.PlayOneShot(eAudioId.win);
            // On a win the particles start 0.25 s later; the null check covers a destroyed
            // particle object.
            Timer.Register(0.25f, delegate
             {
                 if (overParticle)
                 {
                     overParticle.Play();
                 }
             }, null, false, false, this);
        }
        else
        {
            AudioManager.PlayOneShot(eAudioId.fail);
        }
        // Music is lowered while this screen is up; OnExit raises it again.
        MonoSingletionBase<AudioManager>.Instance.SetMusicVolume(false);
        redPackageBtn.gameObject.SetActive(false);
        // Saves run only when their stores report that they have initialised.
        if (Singleton<GameData>.Instance.hasInit)
        {
            Singleton<GameData>.Instance.SaveData(false);
        }
        if (PrefsManager.inst.hasInit)
        {
            PrefsManager.inst.ManualySave();
        }
    }

    public override void OnExit(UI.BaseContext context)
    {
        base.OnExit(context);
        btnReStart.onClick.RemoveListener(OnRestartClick);
        btnAdContinueGame.onClick.RemoveListener(OnAdContinueGame);
        btnNext.onClick.RemoveListener(OnNextClick);
        PlayAnimation("OnExit", -1, 0f);
        MonoSingletionBase<AudioManager>.Instance.SetMusicVolume(true);
    }

    protected override void OnEnterAnimateEnd(UI.BaseContext context)
    {
        // Grants the fixed completion coin reward once per entered screen, when the enter
        // animation ends.
        Singleton<GameData>.Instance.AddCoin(LocalGlobalSetting.GAME_COMPLETE_ADD_COIN, "GameFinish", true, VideoADButton.DEFAULT_DELAY_TIME);
        Loom.QueueOnMainThread(()=> 
        {
            redPackageBtn.gameObject.SetActive(MonoSingletionBase<RedPacketManager>.Instance.IsRedPacketWorking());
            MonoSingletionBase<RedPacketManager>.Instance.OnRedPacketResumeUi(redPackageBtn);
            // The red-packet manager is told the level id, whether it timed out and the current
            // game mode.
            MonoSingletionBase<RedPacketManager>.Instance.OnStageComplete(Singleton<GameMgr>.Instance.GetCurLevel.uId, this.context.isTimeout, Singleton<GameMgr>.Instance.GetGameMode);
        },0.1f);
        base.OnEnterAnimateEnd(context);
    }

    protected override void OnExitAnimateEnd(UI.BaseContext context)
    {
        SetActive(false);
        base.OnExitAnimateEnd(context);
        // Runs after the view has fully closed, so the next level starts only once this screen is
        // gone.
        if (isNextLevel)
        {
            Singleton<GameMgr>.Instance.PlayNextLevel();
        }
    }

    private void Init()
    {
        switchBtns(true);
        IConfigWorld world = Singleton<GameMgr>.Instance.GetCurWorld;
        int levelCount = ConfigExtend.LevelCount(world);
        Debug.LogFormat("SectionId: {0} , LevelId: {1} , count: {2} , config.uId:{3}", context.WorldId, context.LevelIndex, levelCount, world.uId);
        failedGo.SetActive(context.isTimeout);
        succeedGo.SetActive(!context.isTimeout);
        txtLevelName.text =context.title;
    }

    private void OnAdContinueGame()
    {
        if(AdTool.inst.IsRewardAvaiable())
        {
            // All buttons are locked once an action starts so a second tap cannot run another;
            // a video that closes or fails unlocks them again.
            switchBtns(false);
            AdTool.inst.ShowVideo(source, () =>
            {
                UIPopSelf();
                Singleton<GameMgr>.Instance.ResurgenceGame();
            }, () => switchBtns(true), null, () => switchBtns(true));
        }
    }

    private void OnRestartClick()
    {
        // Restart needs stamina; the screen pops before the interstitial ad, and the game restarts
        // from the ad callback.
        if(GameData.CheckVit())
        {
            switchBtns(false);
            UIPopSelf();
            AdTool.inst.ShowIntAd(AnalyticsPlace.LevelReStart.ToString(), delegate
            {
                // In daily mode the level name shown on screen is passed back to PlayDailyGame;
                // other modes replay through PlayGame.
                if (Singleton<GameMgr>.Instance.GetGameMode == GameInfo.MODE.Daily)
                {
                    Singleton<GameMgr>.Instance.PlayDailyGame(txtLevelName.text);
                }
                else
                {
                    Singleton<GameMgr>.Instance.PlayGame();
                }
            });
        }
    }

    private void OnNextClick()
    {
        if(GameData.CheckVit())
        {
            switchBtns(false);
            goToNextLevel();
        }
    }


    public override void OnPause(UI.BaseContext context)
    {
        base.OnPause(context);
        // nativeAdUI comes from the base view; it is hidden while another screen covers this one
        // and shown again on resume.
        if (nativeAdUI != null)
        {
            nativeAdUI.Hide(this);
        }
    }

    public override void OnResume(UI.BaseContext context)
    {
        base.OnResume(context);
        if (nativeAdUI != null)
        {
            nativeAdUI.Show(this);
        }
    }

    private void ReturnHome()
    {
        SceneMgr.DelayLoadToHome(0.45f, false, () => { });
    }

    private void goToNextLevel()
    {
        // Set before the pop: with no exit animation OnExitAnimateEnd runs inside UIPopSelf.
        isNextLevel = true;
        UIPopSelf();
    }
    /// <summary>
    /// Locks or unlocks next, continue-after-video and restart together.
    /// </summary>
    private void switchBtns(bool value)
    {
        btnNext.interactable = value;
        btnAdContinueGame.interactable = value;
        btnReStart.interactable = value;
    }
}
