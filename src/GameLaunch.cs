/*
 * Boots the game. Start sends the first boot analytics event and hands off to a coroutine. The
 * coroutine brings up the SDK, ads, remote config, assets, local saves, language text, game data,
 * the UI framework and the heartbeat in a fixed order. It yields a frame between most stages and
 * sends a numbered boot event after each one. It then enters either a level or the home screen.
 * After boot, Update handles the Escape key, OnApplicationQuit saves data, and OnApplicationPause
 * passes pause and resume to the SDK.
 */
using System;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using ThirdInnerSdk;
using ThirdSdk;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class GameLaunch : MonoSingleton<GameLaunch>
{
    private bool isInit;
    public bool isExit;
    DateTime pauseStartTime;
    bool isStandardPause;
    bool isCloseH5;
    private void Start()
    {
        AnalyticsTool.inst.EventBuild("APP_BOOT1");
        // The boot runs as a coroutine so that it can wait a frame between stages and wait on the
        // asynchronous steps below without blocking Start.
        StartCoroutine(OnStart());
    }
    IEnumerator OnStart()
    {
        yield return LocalGlobalSetting.Wait1FPS;
        AnalyticsTool.inst.EventBuild("APP_BOOT2");

        QualitySettings.SetQualityLevel(0, true);

        // The game type is set before anything else runs, so that later calls to GameMgr.GetCurMgr
        // resolve to the QUICKSPOT manager.
        Singleton<GameMgr>.Instance.gameType = GameType.QUICKSPOT;
        Screen.fullScreen = true;
        Input.multiTouchEnabled = true;
        AnalyticsTool.inst.EventBuild("APP_BOOT3");
        Debug.Log("游戏初始化");
        yield return LocalGlobalSetting.Wait1FPS;
        Debug.Log("初始化SDK");
        //SDK
        ThirdSDK.inst.Init();
        AnalyticsTool.inst.EventBuild("APP_BOOT4");

        yield return LocalGlobalSetting.Wait1FPS;
        Debug.Log("初始化广告");
        //广告
        AdTool.inst.Init();
        AnalyticsTool.inst.EventBuild("APP_BOOT5");

        yield return LocalGlobalSetting.Wait1FPS;
        Debug.Log("初始化远程配置");
        // Yielding on the request coroutine holds the boot until the web request ends, whether it
        // succeeds or fails. The callback is empty, so later steps see whatever config the request
        // applied.
        yield return RemoteHelper.GetSingleton().RequestRemoteConfig(()=> {
        });
        AnalyticsTool.inst.EventBuild("APP_BOOT5");
        yield return LocalGlobalSetting.Wait1FPS;

        AdTool.inst.RequestDefault("launch");
        AnalyticsTool.inst.EventBuild("APP_BOOT6");
        yield return LocalGlobalSetting.Wait1FPS;

        Debug.Log("初始化资源");
        // When the local assets have expired, they are deleted and the current asset version is
        // saved.
        if (AssetsHelper.IsExpire())
        {
            AssetsHelper.ClearLocalAssets();
            AssetsHelper.SaveAssetVersion();
        }
        AnalyticsTool.inst.EventBuild("APP_BOOT7");

        Debug.Log("初始化本地存档");
        PrefsManager.inst.Initialize(false);
        bool isConfigLoaded = false;
        // The config loader reports completion only through its callback. The WaitUntil below
        // checks the flag every frame, so the boot does not continue until that callback has run.
        ixlenia.IxleniaConfig.GetInstance().Init(() => isConfigLoaded = true);
        yield return new WaitUntil(() => isConfigLoaded);
        // LoadText runs inside the Init callback, so the language text from Resources
        // "Config/Lang" is loaded only after LangProxy has finished initialising.
        LangProxy.Instance.Init(() => LangProxy.Instance.LoadText(Resources.Load<TextAsset>("Config/Lang")));
        Singleton<GameData>.Instance.Init();
        AnalyticsTool.inst.EventBuild("APP_BOOT8");

        yield return LocalGlobalSetting.Wait1FPS;

        Debug.Log("初始化框架模块");
        UIManager.Create();
        ContextManager.Create();
        HUIEventManager.Create();
        AudioManager.GetSingleton().PlayMusic();
        SceneMgr.GetSingleton();

        AnalyticsTool.inst.EventBuild("APP_BOOT9");

        Debug.Log("初始化完成,等待进入游戏");
        yield return LocalGlobalSetting.Wait1FPS;
        
        Debug.Log("初始化心跳包监测");
        // Init runs before StartHeart here. EnterHome calls StartHeart again when it enters the
        // game.
        BattleManager.GetSingleton().Init();
        BattleManager.GetSingleton().StartHeart();
        AnalyticsTool.inst.EventBuild("APP_BOOT10");

        yield return LocalGlobalSetting.Wait1FPS;
        EnterHome();
    }

    /// <summary>
    /// 资源检测 解压
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckResource()
    {
        var isComplete = false;
        SetProgress("正在检查更新...", 30);
        AnalyticsTool.inst.EventBuild("CHECK_UPDATE", new string[] { "source", "Launch", "state", "checkVersionStart", "group", "all" });
        float timeCount = Time.time;
        yield return new WaitUntil(() => isComplete);
    }

    /// <summary>
    /// 静态资源预加载 暂时屏蔽
    /// </summary>
    /// <returns></returns>
    IEnumerator AsyncInitRes()
    {
        var isComplete = false;
        yield return new WaitUntil(() => isComplete);
    }
    /// <summary>
    /// Marks the launcher as done and chooses the first screen. Both branches hide LauncherView.
    /// </summary>
    void EnterHome()
    {
        isInit = true;
        BattleManager.GetSingleton().StartHeart();

        // The level is launched directly only when the QUICKSPOT game info reports IsGuide as
        // false and GameData.CheckVit(true) passes. In every other case the main screen is
        // entered.
        if (!Singleton<GameData>.Instance.GetGameInfo(GameType.QUICKSPOT).IsGuide && GameData.CheckVit(true))
        {
            Singleton<GameMgr>.Instance.GameLaunch(GameType.QUICKSPOT);
            LauncherView.SetActive(false);
        }
        else
        {
            Singleton<GameMgr>.Instance.EnterMain();
            LauncherView.SetActive(false);
        }
    }


    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape pops the top context only when it is a BattleBaseContext or RedBaseContext. A
            // null result fails both type checks, so Escape then does nothing.
            var targetUI = ContextManager.GetSingleton().PeekOrNull<TipContext>();
            Debug.Log("targetUI :" + targetUI?.ViewType);
            if (targetUI is BattleBaseContext || targetUI is RedBaseContext)
            {
                ContextManager.GetSingleton().Pop(targetUI.ViewType);
                return;
            }
        }
    }
    /// <summary>
    /// 应用退出
    /// 记录GameData数据至本地
    /// </summary>
    protected void OnApplicationQuit()
    {
        // Game data is saved first, then the prefs store is written out by hand.
        Singleton<GameData>.Instance.SaveData(false);
        PrefsManager.inst.ManualySave();
    }

    protected void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            ThirdSDK.inst.OnPause();
        }
        else
        {
            
            ThirdSDK.inst.OnResume();
            // On resume, when MonkeySDK reports no login, the code retries the remote config if it
            // never initialised. Otherwise it re-initialises the red packet manager. The retry
            // runs as a separate coroutine and is not awaited.
            if (!ThirdInnerSdk.MonkeySDK.inst.isLogin)
            {
                if (!RemoteConfig.Instance.isInited)//app未初始化重新初始化app
                {
                    StartCoroutine(RemoteHelper.GetSingleton().RequestRemoteConfig(() => {
                    }));
                }
                else
                {
                    RedPacketManager.Instance.Init();
                }
            }
        }
    }
    void SetProgress(string text, int progress)
    {
    }

    /// <summary>
    /// A pause counts as "standard" only when no ad is showing. A resume after such a pause
    /// requests the app-resume ad and shows it only if the pause lasted at least APP_RESUME_TIME_AD
    /// seconds. For example, a 40 s pause against a threshold of 30 shows the ad, and a 10 s pause
    /// does not. When isCloseH5 is set, the next resume clears the flag and returns early.
    /// </summary>
    void TryShowAd(bool pause)
    {
        if (pause)
        {
            isStandardPause = !AdTool.inst.IsShowing;
            if (isStandardPause)
            {
                pauseStartTime = DateTime.UtcNow;
            }
        }
        else if (isCloseH5)
        {
            isCloseH5 = false;
            return;
        }
        if (isStandardPause && !AdTool.inst.IsShowing && !pause)
        {
            AdTool.inst.RequestAppresume(AnalyticsPlace.AppResume.ToString());
            TimeSpan timeSpan = DateTime.UtcNow - pauseStartTime;
            if (timeSpan.TotalSeconds >= RemoteConfig.Instance.APP_RESUME_TIME_AD)
            {
                AdTool.inst.ShowAppresume();
            }
        }
    }
}
