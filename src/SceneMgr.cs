/*
 * Follows Unity's scene events to keep the active scene's name in a static field and classifies
 * scenes by that name as home or game. Initialize subscribes once; each scene load dispatches a
 * UI_OnLoad_GameScene event whose handler, also registered here, switches off extra EventSystems
 * and AudioListeners in game scenes. Entering and leaving a game scene while GameMgr reports a
 * known game type is logged, and entry time is recorded. The static load helpers run their
 * coroutines on Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UI;
using DG.Tweening;

public class SceneMgr : MonoSingleton<SceneMgr>
{
    /// <summary>
    /// Assigned only in the active-scene handler and null until the first active-scene change;
    /// IsGame() and IsHome() with no argument read it.
    /// </summary>
    private static string activeSceneName;

    [NonSerialized]
    float enterTime;
    bool isInit;
    public static float t;

    public override void Initialize()
    {
        // Keeps a second call from adding every scene handler and the UI listener again, which
        // would run each of them twice per event.
        if(isInit)
        {
            return;
        }

        isInit = true;
        base.Initialize();
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        SceneManager.activeSceneChanged += SceneManager_activeSceneChanged;
        SceneManager.sceneUnloaded += SceneManager_sceneUnloaded;
        Singleton<HUIEventManager>.Instance.AddUIEventListener(enUIEventID.UI_OnLoad_GameScene, OnLoadedScene);
    }

    private void SceneManager_sceneUnloaded(Scene arg0)
    {
        if (IsGame() && Singleton<GameMgr>.GetInstance().gameType != GameType.UNKNOW)
        {
            OnLeaveGameScene(activeSceneName, Singleton<GameMgr>.GetInstance().gameType);
        }
    }

    private void SceneManager_activeSceneChanged(Scene arg0, Scene arg1)
    {
        // Stored first because the IsGame() call just below reads this field.
        activeSceneName = arg1.name;
        if (IsGame() && Singleton<GameMgr>.GetInstance().gameType!=GameType.UNKNOW)
        {
            OnEnterGameScene(activeSceneName, Singleton<GameMgr>.GetInstance().gameType);
        }
        UIManager.Instance.SetUICameraClearFlags(CameraClearFlags.Depth);
    }

    void OnLoadedScene(HUIEvent hUIEvent)
    {
        if(hUIEvent.m_eventParams.isGameScene)
        {
            disableSingleComponent();
        }
    }

    void OnEnterGameScene(string sceneName,GameType gameType)
    {
        LogUtil.LogError("OnEnterGameScene:" + sceneName + "  "+gameType);
        enterTime = Time.realtimeSinceStartup;
    }
    void OnLeaveGameScene(string sceneName, GameType gameType)
    {
        LogUtil.LogError("OnLeaveGameScene:"+sceneName + "  " + gameType);
    }

    void disableSingleComponent()
    {
        var evss = FindObjectsOfType<UnityEngine.EventSystems.EventSystem>();
        if (evss.Length > 1)
        {
            // Index 0 is kept and every later one is switched off: EventSystems by deactivating
            // their whole GameObject, AudioListeners by disabling only the component.
            for (int i = 1; i < evss.Length; i++)
            {
                evss[i].gameObject.SetActive(false);
            }
        }

        var als = FindObjectsOfType<AudioListener>();
        if (als.Length > 1)
        {
            for (int i = 1; i < als.Length; i++)
            {
                als[i].enabled = false;
            }
        }
    }


    private void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        stUIEventParams eventParams = new stUIEventParams();
        // The flag comes from the stored active scene name, not from the loaded scene arg0.
        eventParams.isGameScene = IsGame();
        Singleton<HUIEventManager>.GetInstance().DispatchUIEvent(enUIEventID.UI_OnLoad_GameScene,eventParams);
    }

    /// <summary>
    /// 加载场景(同步)
    /// </summary>
    /// <param name="sceneName"></param>
    /// <param name="callback"></param>
    public static void LoadScene(string sceneName, Action callback = null)
    {
        // Unity completes a LoadScene call in the next frame, so the callback runs before the new
        // scene is loaded.
        SceneManager.LoadScene(sceneName);
        if (callback != null)
            callback();
    }

    /// <summary>
    /// 加载场景(异步)
    /// </summary>
    /// <param name="sceneName"></param>
    /// <param name="showLoading"></param>
    /// <param name="callback"></param>
    public static void LoadSceneAsync(string sceneName, bool showLoading = true, Action callback = null)
    {
        Instance.StartCoroutine(_LoadSceneAsync(sceneName, showLoading, callback));
    }

    static IEnumerator _LoadSceneAsync(string sceneName, bool showLoading, Action callback = null)
    {
        var operation = SceneManager.LoadSceneAsync(sceneName);
        if (showLoading)
        {
            ContextManager.Instance.Push(new SceneLoadingContext());

            // With activation off, the operation halts at progress 0.9 while the loading view
            // shows; the check below runs once, so at most one frame passes before activation is
            // allowed.
            operation.allowSceneActivation = false;
            if (operation.progress < 0.9f)
                yield return null;
            operation.allowSceneActivation = true;
            yield return operation;
            // The loading view is popped only after the operation, activation included, has
            // finished.
            ContextManager.Instance.Pop(UIType.SceneLoadingView, true);
        }
        else
        {
            yield return operation;
        }
        if (callback != null)
            callback();
    }

    /// <summary>
    /// 延迟加载home场景
    /// </summary>
    /// <param name="time"></param>
    /// <param name="showHomeView"></param>
    /// <param name="callback"></param>
    public static void DelayLoadToHome(float time = 0,bool showHomeView=true,Action callback=null)
    {
        AdTool.inst.RequestDefault("ToHome");
        Instance.StartCoroutine(_DelayLoadToHome(time, showHomeView, callback));
    }

    static IEnumerator _DelayLoadToHome(float time, bool showHomeView = true, Action callback = null)
    {
        // A zero or negative delay still waits for the end of the current frame; WaitForSeconds
        // uses scaled time, so a timeScale of 0 holds the load.
        if (time <= 0) { yield return new WaitForEndOfFrame(); }
        else {
            yield return new WaitForSeconds(time);
        }
        yield return SceneManager.LoadSceneAsync("Home");
        if (showHomeView)
        {
            // HomeContext is pushed only after the Home scene has finished loading, before the
            // callback runs.
            ContextManager.Instance.Push(new HomeContext());
        }
        if (callback != null)
            callback();

    }

    /// <summary>
    /// 当前场景是否游戏场景
    /// </summary>
    /// <returns></returns>
    public static bool IsGame()
    {
        return IsGame(activeSceneName);
    }

    /// <summary>
    /// 指定场景是否游戏场景
    /// </summary>
    /// <param name="sceneName"></param>
    /// <returns></returns>
    public static bool IsGame(string sceneName)
    {
        // Any non-empty name other than GameLauncher, Loading and Home counts as a game scene, so
        // a null active name gives false.
        return !string.IsNullOrEmpty(sceneName)&&sceneName != "GameLauncher" && sceneName != "Loading" && sceneName != "Home";
    }

    /// <summary>
    /// 当前场景是否主界面
    /// </summary>
    /// <returns></returns>
    public static bool IsHome()
    {
        return activeSceneName == "Home";
    }
    /// <summary>
    /// 指定场景是否主界面
    /// </summary>
    /// <param name="sceneName"></param>
    /// <returns></returns>
    public static bool IsHome(string sceneName)
    {
        return  sceneName == "Home";
    }
}
