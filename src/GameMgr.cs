/*
 * Tracks which game, world and level are being played and drives a level through its life:
 * starting it, loading its rects, completing it, moving to the next level, or returning home.
 * Vitality is checked and spent before each start. Every start path sets the current game type,
 * world id and level index, and the lookup properties read those three fields through the cached
 * manager and config. LevelComplete writes progress and the last-played level index. InitGame and
 * PlayNextLevel later read that index to choose the next level. Analytics events are sent at
 * start, hint, finish and return home.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameMgr : Singleton<GameMgr>
{
    public GameType gameType = GameType.QUICKSPOT;
    public int currentWorldId = -1;
    public int currentLevelIndex = -1;
    public string gameTitle = string.Empty;
    public string levelName;
    public float gameStartTime;
    private bool isGameStart;
    /// <summary>
    /// The cache is static, so each game type gets one manager, created on first lookup and reused
    /// by every GameMgr caller afterwards.
    /// </summary>
    private static Dictionary<GameType, IGameMgr> managerCache = new Dictionary<GameType, IGameMgr>();
    public bool autoUseHint;
    // 最近一次输入时间
    private float upInputTime;
    /// <summary>
    /// The result depends on the gameType field. After Clear sets it to UNKNOW, this lookup throws,
    /// because CreateManager handles only QUICKSPOT.
    /// </summary>
    public static IGameMgr GetCurMgr
    {
        get
        {
            return GetManager(Singleton<GameMgr>.Instance.gameType);
        }
    }
    public static IGameConfig GetCurConfig
    {
        get
        {
            return GetGameConfig(Singleton<GameMgr>.Instance.gameType);
        }
    }
    public GameInfo.MODE GetGameMode
    {
        get
        {
            return GetCurMgr.GetGameInfo().mode;
        }
    }

    public static IGameMgr GetManager(GameType gameType)
    {
        IGameMgr mgr;
        // Only a cache miss calls CreateManager, so an unsupported type throws on every lookup and
        // is never stored in the cache.
        if (!managerCache.TryGetValue(gameType, out mgr))
        {
            mgr = CreateManager(gameType);
            managerCache.Add(gameType, mgr);
        }
        return mgr;
    }

    private static IGameMgr CreateManager(GameType gameType)
    {
        switch (gameType)
        {
            case GameType.QUICKSPOT: return Singleton<QuickspotManager>.Instance;
        }
        throw new System.Exception(string.Format("create game manager  ‘{0}’ failed.", gameType));
    }

    public static IGameConfig GetGameConfig(GameType gameType)
    {
        switch (gameType)
        {
            case GameType.QUICKSPOT: return Singleton<QuickspotManager>.Instance;
        }
        throw new System.Exception(string.Format("get game config  ‘{0}’ failed.", gameType));
    }

    public IConfigWorld GetCurWorld
    {
        get
        {
            return GetCurConfig.GetWorld(currentWorldId);
        }
    }

    public IConfigLevel GetCurLevel
    {
        get
        {
            return GetCurConfig.GetLevel(currentWorldId, currentLevelIndex);
        }
    }

    /// <summary>
    /// Returns default(World), which is null for reference types, when the current world is not of
    /// the requested type. Callers that use the result straight away need the types to match.
    /// </summary>
    public World GetCurWorldTo<World>() where World : IConfigWorld
    {
        IConfigWorld world = GetCurWorld;
        if (world is World) { return (World)world; }
        return default(World);
    }

    public Level GetCurLevelTo<Level>() where Level : IConfigLevel
    {
        IConfigLevel level = GetCurLevel;
        if (level is Level) { return (Level)level; }
        return default(Level);
    }

    public string GetGameName
    {
        get
        {
            // The number shown is one-based. For example, currentLevelIndex 0 formats as 1 in the
            // localized "第{0}关" pattern.
            return string.Format(LangProxy.Instance.GetValue("第{0}关"), currentLevelIndex + 1);
        }
    }

    public string CurrentLevel
    {
        get
        {
            return string.Format("{0}-{1}", currentWorldId, currentLevelIndex);
        }
    }

    string Source
    {
        get
        {
            return string.Format("{0}-{1}-{2}", gameType, currentWorldId, currentLevelIndex);
        }
    }

    public prefs.PrefsGameInfo GetCurPrefsGameInfo
    {
        get
        {
            return GameData.Instance.GetGameInfo(gameType);
        }
    }

    //获得进度
    public int GetProgress()
    {
        return GameData.Instance.GetCompletedCount(gameType, currentWorldId);
    }

    /// <summary>
    /// Records a level as completed only when it is at or beyond the completed count, and reports
    /// whether it did. For example, with 5 levels completed, index 5 is recorded and returns true,
    /// while a replay of index 3 returns false.
    /// </summary>
    bool SetProgress(int worldId, int levelIndex)
    {
        if (levelIndex >= GetProgress(worldId))
        {
            GameData.Instance.SetLevelCompleted(gameType, worldId, levelIndex);
            return true;
        }
        return false;
    }

    //获得进度
    public int GetProgress(int worldId)
    {
        return GameData.Instance.GetCompletedCount(gameType, worldId);
    }

    bool IsEndLevelInGame { get { return IsLastWorld && IsLastLevelInWorld; } }
    /// <summary>
    /// For example, in a world of 10 levels, index 9 gives 9 + 1 == 10, so it is the last level.
    /// </summary>
    public bool IsLastLevelInWorld { get { return GetCurConfig.GetWorldLevelCount(currentWorldId) == currentLevelIndex + 1; } }
    public bool IsLastWorld { get { return GetCurConfig.GetLastWorld().uId == currentWorldId; } }

    public void Clear()
    {
        gameType = GameType.UNKNOW;
        currentWorldId = -1;
        currentLevelIndex = -1;
    }

    public void EnterMain()
    {
        SceneMgr.LoadSceneAsync("Home", false);
        UI.ContextManager.Instance.Push(new HomeContext());
    }

    /// <summary>
    /// Unlocks the game if it is still locked, then restores the saved position. A saved value of
    /// -1 means no position is stored.
    /// </summary>
    public void InitGame()
    {
        prefs.PrefsGameInfo gameInfo = GameData.Instance.GetGameInfo(gameType);
        if (!gameInfo.IsUnlock)
        {
            GameData.Instance.UnlockGame(gameType);
        }
        // Play resumes in the world last played; before any play, in the first world.
        currentWorldId = gameInfo.lastPlayWorldId == -1 ? GetGameConfig(gameType).GetFirstWorldId() : gameInfo.lastPlayWorldId;
        // LevelComplete stores -1 after the last level of a world, so the next InitGame starts
        // again at index 0 of the saved world.
        currentLevelIndex = gameInfo.lastPlayLevelIndex == -1 ? 0 : gameInfo.lastPlayLevelIndex;
    }

    /// <summary>
    /// 游戏启动
    /// </summary>
    /// <param name="gameType">启动的游戏类型</param>
    /// <param name="autoUseHint">开启的关卡是否自动使用提示,现在只用在引导里</param>
    public void GameLaunch(GameType _gameType, bool autoUseHint = false)
    {
        gameType = _gameType;
        this.autoUseHint = autoUseHint;
        InitGame();
        PlayGame();
    }

    /// <summary>
    /// At the end of a world, play moves to index 0 of the next world. At the end of the last
    /// world, play goes back home instead. Otherwise the level index comes from
    /// GameData.LastPlayLevelIndex. PlayGame then charges vitality again for the next level.
    /// </summary>
    public void PlayNextLevel()
    {
        CheckAddTempData();
        if (IsLastLevelInWorld)//最后一关了
        {
            if (IsEndLevelInGame)
            {
                SceneMgr.DelayLoadToHome();
                return;
            }

            currentLevelIndex = 0;
            currentWorldId = GetCurConfig.GetNextWorldId(currentWorldId);
        }
        else
        {
            currentLevelIndex = GameData.LastPlayLevelIndex;
        }
        PlayGame();
    }

    public void PlayGame()
    {
        PlayGame(gameType, currentWorldId, currentLevelIndex);
    }

    /// <summary>
    /// 游戏启动
    /// </summary>
    /// <param name="_gameType">启动的游戏类型</param>
    /// <param name="_worldId">打开的配置的关卡数组索引</param>
    /// <param name="_levelIndex">打开的配置的关卡数组小关卡索引</param> 
    private void StartGame(string source, GameType _gameType, int _worldId, int _levelIndex)
    {
        // StartGame is reached only from PlayGame, after vitality has already been charged.
        Debug.LogWarningFormat("StartGame:{0}", _levelIndex);
        GameData.Instance.CheckRecoverVit(false);
        AdTool.inst.RequestDefault(source);
        gameStartTime = Time.realtimeSinceStartup;
        gameType = _gameType;
        currentWorldId = _worldId;
        currentLevelIndex = _levelIndex;
        // The last-played game, world and level are stored before the level assets load, so they
        // already point at this level if loading never finishes.
        GameData.LastPlayGame = gameType;
        GameData.LastPlayWorldId = currentWorldId;
        GameData.LastPlayLevelIndex = currentLevelIndex;
        CheckAddTempData();
        GetCurMgr.Preload();
        // The rect loading and UI switch are queued on the main thread. The analytics event below
        // is sent first, before the level is shown.
        Loom.QueueOnMainThread(() =>
        {
            //加载当前关卡资源
            GetCurLevelTo<ixlenia.GameConfigLevel>().LoadRects(onLoaded: rects =>
            {
                // Only after the rects load are all contexts except the loading view popped, the
                // manager started in Normal mode, the game UI pushed, the idle timer reset and the
                // next-resource check made.
                UI.ContextManager.Instance.PopAll(new List<UI.UIType>() { UI.UIType.SceneLoadingView });
                GetCurMgr.PlayGame(currentWorldId, currentLevelIndex, GameInfo.MODE.Normal);
                UI.ContextManager.Instance.Push(new GameContext(""));
                isGameStart = true;
                ReInputRecord();
                LoadNextWorldRes();
            });
        });
        var dic = AnalyticsTool.inst.GetTempDic();
        dic.Add("level", CurrentLevel);
        AnalyticsTool.inst.EventBuild(source, dic);
    }
    /// <summary>
    /// 游戏启动
    /// </summary>
    /// <param name="_gameType">启动的游戏类型</param>
    /// <param name="_worldId">打开的配置的关卡数组索引</param>
    /// <param name="_levelIndex">打开的配置的关卡数组小关卡索引</param> 
    public void PlayGame(GameType _gameType, int _worldId, int _levelIndex)
    {
        Debug.LogFormat("play game {0} {1} {2}", _gameType, _worldId, _levelIndex);
        var sourceStr = "GameStart";
        // When CheckVit fails, no vitality is taken and the player is sent home with source "Vit
        // Empty", so the analytics event name becomes "game_back_home_Vit Empty".
        if (GameData.CheckVit(true))
        {
            GameData.Instance.AddVit(-LocalGlobalSetting.GAME_CONSUME_VIT, sourceStr);
        }
        else
        {
            BackHome("Vit Empty");
            return;
        }
        StartGame(sourceStr, _gameType, _worldId, _levelIndex);
    }
    /// <summary>
    /// 游戏启动 限时游戏
    /// </summary>
    /// <param name="title">关卡标题</param>
    public void PlayDailyGame(string title)
    {
        PlayDailyGame(gameType, currentWorldId, currentLevelIndex, title);
    }
    /// <summary>
    /// Unlike PlayGame, a failed vitality check here just returns without going home. It also
    /// leaves GameData's last-played fields unchanged, pops contexts before the load is queued,
    /// starts in Daily mode and skips LoadNextWorldRes.
    /// </summary>
    public void PlayDailyGame(GameType _gameType, int _worldId, int _levelIndex, string title)
    {
        Debug.LogFormat("play daily game {0} {1} {2}", _gameType, _worldId, _levelIndex);
        var sourceStr = "DailyGameStart";
        if (GameData.CheckVit(true))
        {
            GameData.Instance.AddVit(-LocalGlobalSetting.GAME_CONSUME_VIT, sourceStr);
        }
        else
        {
            return;
        }
        GameData.Instance.CheckRecoverVit(false);
        AdTool.inst.RequestDefault(sourceStr);
        gameStartTime = Time.realtimeSinceStartup;
        gameType = _gameType;
        currentWorldId = _worldId;
        currentLevelIndex = _levelIndex;
        CheckAddTempData();
        GetCurMgr.Preload();
        UI.ContextManager.Instance.PopAll(new List<UI.UIType>() { UI.UIType.SceneLoadingView });
        
        Loom.QueueOnMainThread(() =>
        {
            //加载当前关卡资源
            GetCurLevelTo<ixlenia.GameConfigLevel>().LoadRects(onLoaded: rects =>
            {
                GetCurMgr.PlayGame(currentWorldId, currentLevelIndex, GameInfo.MODE.Daily);
                UI.ContextManager.Instance.Push(new GameContext(title));
                isGameStart = true;
                ReInputRecord();
            });
        });
        var dic = AnalyticsTool.inst.GetTempDic();
        dic.Add("level", CurrentLevel);
        AnalyticsTool.inst.EventBuild(sourceStr, dic);
    }

    /// <summary>
    /// Resumes the current level after a failure without charging vitality or reloading level
    /// assets. It restarts input tracking by setting isGameStart and pushes the game UI again.
    /// </summary>
    public void ResurgenceGame()
    {
        var sourceStr = "GameFailedContinue";
        isGameStart = true;
        var dic = AnalyticsTool.inst.GetTempDic();
        dic.Add("level", CurrentLevel);
        AnalyticsTool.inst.EventBuild(sourceStr, dic);
        GetCurMgr.ResurgenceGame();
        UI.ContextManager.Instance.Push(new GameContext(""));
    }

    /// <summary>
    /// 版本号管理
    /// </summary>
    private void LoadNextWorldRes()
    {
        ixlenia.GameConfigLevel level = GetCurLevelTo<ixlenia.GameConfigLevel>();
        // The check continues only when the level's uId is exactly AUTO_LOAD_LEVEL_RES_LEVEL_DT
        // below the uId of the last level in its group. Any other distance returns here, so the
        // check happens once per group.
        if (ixlenia.IxleniaConfig.GetSingleton().GetLastLevelInGroup(level).uId - level.uId != LocalGlobalSetting.AUTO_LOAD_LEVEL_RES_LEVEL_DT)
        {
            return;
        }

        //加载下一个版本
        string groupName = ixlenia.IxleniaConfig.GetSingleton().GetNextGroupName(level.groupId);
        if (string.IsNullOrEmpty(groupName))
        {
            return;
        }
        // Sends a CHECK_UPDATE analytics event for the next group name.
        AnalyticsTool.inst.EventBuild("CHECK_UPDATE", new string[] { "source", "LoadNextWorldRes", "state", "checkVersionStart", "group", groupName });
    }
    
    /// <summary>
    /// 游戏完成时调用
    /// </summary>
    public void LevelComplete(bool isTimeout)
    {
        CheckAddTempData();
        GameData.Instance.CheckRecoverVit(false);
        // The play time runs from the last start or completion. gameStartTime is then reset, so a
        // later BackHome measures from this completion.
        var useTime = Time.realtimeSinceStartup - gameStartTime;
        gameStartTime = Time.realtimeSinceStartup;
        isGameStart = false;
        var first = false;
        var sourceStr = "GameFinish";
        var tempBuildDic = AnalyticsTool.inst.GetTempDic();
        switch (GetGameMode)
        {
            case GameInfo.MODE.Normal:
                // first is true only on a first clear (a timeout clears nothing); daily mode never
                // changes progress.
                first = !isTimeout && SetProgress(currentWorldId, currentLevelIndex);//第一次完成 
                // The last level of a world resets the saved index to -1 even on a timeout.
                // Otherwise the index moves forward only on a clear, so a timed-out level is
                // played again.
                if (IsLastLevelInWorld)
                {
                    GetCurPrefsGameInfo.lastPlayLevelIndex = -1;
                }
                else if (!isTimeout)//未超时
                {
                    GetCurPrefsGameInfo.lastPlayLevelIndex++;
                }
                break;
            default:
                break;
        }
        if (!isTimeout)
        {
            GameData.HasFinishTutorial = true;
            //完成游戏后加体力
            // 给体力上限设置1个阈值, 避免线上bug
            if (GameData.Vit < LocalGlobalSetting.MAC_VIT)
            {
                GameData.Instance.AddVit(LocalGlobalSetting.GAME_WIN_ADD_VIT, sourceStr);
            }
            GameData.Instance.CompleteGameGuide(GameType.QUICKSPOT);
        }
        tempBuildDic.Add("level", CurrentLevel);
        tempBuildDic.Add("isTimeout", isTimeout);
        tempBuildDic.Add("use_time", useTime);
        AnalyticsTool.inst.EventBuild(sourceStr, tempBuildDic);
        //解锁广告
        if (GetCurLevel.uId >= LocalGlobalSetting.UNLOCK_AD_LEVEL)
        {
            AdTool.inst.UnlockAd();
        }
        // Listeners receive the first-clear flag and the timeout flag together with the world and
        // level, so they can choose what to show after the level.
        HUIEventManager.Instance.DispatchUIEvent(enUIEventID.UI_Game_Completed, new stUIEventParams()
        {
            gameType = gameType,
            bool_param1 = first,
            bool_param2 = isTimeout,
            int_param1 = currentWorldId,
            int_param2 = currentLevelIndex,
        });
    }

    public void DoHint(string source)
    {
        Debug.Log("hint " + source);
        HUIEventManager.Instance.DispatchUIEvent(enUIEventID.UI_Game_Hint);
        ThirdSdk.ThirdSDK.inst.SendAnalyticsEvent("game_hint", new Dictionary<string, object>() {
            { "level",CurrentLevel},
            {"game",gameType.ToString() },
            { "time", Time.realtimeSinceStartup},
            { "source", source }
        });
    }

    /// <summary>
    /// Pops every context, then loads home after a 0.45 s delay and pushes HomeContext there. The
    /// analytics event name has the source appended to it.
    /// </summary>
    public void BackHome(string source)
    {
        UI.ContextManager.Instance.PopAll(null);
        SceneMgr.DelayLoadToHome(0.45f, false, () =>
        {
            UI.ContextManager.Instance.Push(new HomeContext());
        });
        var useTime = Time.realtimeSinceStartup - gameStartTime;
        ThirdSdk.ThirdSDK.inst.SendAnalyticsEvent("game_back_home_" + source, new Dictionary<string, object>() {
            { "level",CurrentLevel},
            { "useTime", useTime},
        });
    }
    //检查添加临时配置文件里的内容
    public void CheckAddTempData()
    {
        // Passes the current saved game info and position to QuickspotManager.DisposeTempConfig.
        // This runs before a start, before moving to the next level, and on completion.
        Singleton<QuickspotManager>.Instance.DisposeTempConfig(GetCurPrefsGameInfo, currentWorldId, currentLevelIndex);
    }
    public void ReInputRecord()
    {
        upInputTime = Time.realtimeSinceStartup;
    }

    //重新计时
    public float GetUpInputIntervalTime()
    {
        if (!isGameStart) return 0;
        return Time.realtimeSinceStartup - upInputTime;
    }
}
