/*
 * Holds the player's saved state in one PrefsInfo, stored through PrefsManager under a
 * user_-prefixed key, and exposes it through static properties. Init loads it. HandleConfig then
 * gives version-0 saves their starting values, recovers Vit from elapsed time, and creates or
 * rebuilds the quickspot game record, saving only when that record needed creating or first
 * filling. Star, Coin and Vit change only through the Add methods, which can dispatch a change
 * event at once or after a delay. Per-game records are indexed by game type on first use. World
 * unlocking combines the saved flag with config rules and the star count.
 */
using System.Linq;
using prefs;

public class GameData : Singleton<GameData>
{
    const string KEY_GAME_DATA = "GamePrefs";

    [UnityEngine.SerializeField]
    private PrefsInfo prefsInfo;

    public static bool IsFirstShowRedPacked = true;
    /// <summary>
    /// Filled once, on the first GetGameInfo call, from Prefs.games, and later additions to that
    /// list are not picked up.
    /// </summary>
    private System.Collections.Generic.Dictionary<GameType, PrefsGameInfo> games;

    public static T GetValue<T>(string key, T defaultValue = default(T))
    {
        // Every key is stored as user_ plus the given name, so GamePrefs becomes user_GamePrefs.
        return PrefsManager.GetValue<T>(GameUtil.Format("user_{0}", key), defaultValue);
    }

    public static void SetValue<T>(string key, T value)
    {
        PrefsManager.SetValue(GameUtil.Format("user_{0}", key), value);
    }

    public bool hasInit { get; private set; }

    public void Init()
    {
        // A missing save yields null, which HandleConfig replaces with a fresh PrefsInfo.
        prefsInfo = GetValue<PrefsInfo>(KEY_GAME_DATA, null);
        HandleConfig();
        hasInit = true;
    }

    public void SaveData(bool writeIO = false)
    {
        // Nothing is written before Init has set prefsInfo.
        if (prefsInfo == null) return;
        SetValue(KEY_GAME_DATA, prefsInfo);
        // With writeIO, PrefsManager.inst.ManualySave is also called right away.
        if (writeIO)
            PrefsManager.inst.ManualySave();
    }

    /// <summary>
    /// These static accessors read through the singleton, so they need Init to have run, and User
    /// and the stats dereference Prefs.
    /// </summary>
    public static PrefsInfo Prefs { get { return Singleton<GameData>.Instance.prefsInfo; } }
    public static PrefsUserInfo User { get { return Prefs.user; } }


    public static bool HasFreeRedPack
    {
        get
        {
            // Kept in PlayerPrefs directly, outside PrefsInfo, and reads as true when never set.
            return UnityEngine.PlayerPrefs.GetInt("hasFreeRedPack", 1) == 1;
        }
        set
        {
            UnityEngine.PlayerPrefs.SetInt("hasFreeRedPack", value ? 1 : 0);
        }
    }

    public static GameType LastPlayGame
    {
        get { return (GameType)Prefs.lastPlayGame; }
        set { Prefs.lastPlayGame = (int)value; }
    }

    public static bool HasFreeHint
    {
        get { return Prefs.hasFreeHint; }
        set { Prefs.hasFreeHint = value; }
    }


    public static int LastPlayWorldId
    {
        // Both read and write the record of LastPlayGame, so they follow whichever game was last
        // set.
        get { return Singleton<GameData>.Instance.GetGameInfo(LastPlayGame).lastPlayWorldId; }
        set { Singleton<GameData>.Instance.GetGameInfo(LastPlayGame).lastPlayWorldId = value; }
    }
    public static int LastPlayLevelIndex
    {
        get { return Singleton<GameData>.Instance.GetGameInfo(LastPlayGame).lastPlayLevelIndex; }
        set { Singleton<GameData>.Instance.GetGameInfo(LastPlayGame).lastPlayLevelIndex = value; }
    }


    public static int Star
    {
        get { return User.star; }
        // With private setters, outside code changes these only through AddStar, AddCoin and
        // AddVit.
        private set { User.star = value; }
    }

    public static int Coin
    {
        get { return User.coin; }
        private set { User.coin = value; }
    }

    public static int Vit
    {
        get { return User.vit; }
        private set { User.vit = value; }
    }

    public static bool HasFinishTutorial
    {
        get { return Prefs.hasFinishTutorial; }
        set { Prefs.hasFinishTutorial = value; }
    }
    public void AddStar(int _star, string source, bool needEvent = true, float delayDispatchEvent = 0)
    {
        // The old value is captured at call time, but with a delay the add itself happens only
        // when the timer fires. The event then pairs that earlier value with the value after the
        // add.
        int oldStar = Star;
        if (needEvent)
        {
            if (delayDispatchEvent > 0)
            {
                Timer.Register(delayDispatchEvent, ()=> {
                    Star += _star;
                    Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.Data_PlayerStar_Changed, new stUIEventParams()
                    {
                        int_param1 = oldStar,
                        int_param2 = Star,
                        bool_param1 = needEvent,
                        float_param1 = delayDispatchEvent,
                        source = source
                    });
                });
            }
            else
            {
                Star += _star;
                Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.Data_PlayerStar_Changed, new stUIEventParams()
                {
                    int_param1 = oldStar,
                    int_param2 = Star,
                    bool_param1 = needEvent,
                    float_param1 = delayDispatchEvent,
                    source = source
                });
            }
        }
        else
        {
            Star += _star;
        }
    }

    public void AddCoin(int _coin, string source, bool needEvent = true, float delayDispatchEvent = 0)
    {
        // Same flow as AddStar, raising Data_PlayerCoin_Changed instead.
        int oldCoin = Coin;
        if (needEvent)
        {
            if (delayDispatchEvent > 0)
            {
                Timer.Register(delayDispatchEvent, () => {
                    Coin += _coin;
                    Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.Data_PlayerCoin_Changed, new stUIEventParams()
                    {
                        int_param1 = oldCoin,
                        int_param2 = Coin,
                        bool_param1 = needEvent,
                        float_param1 = delayDispatchEvent,
                        source = source
                    });
                });
            }
            else
            {
                Coin += _coin;
                Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.Data_PlayerCoin_Changed, new stUIEventParams()
                {
                    int_param1 = oldCoin,
                    int_param2 = Coin,
                    bool_param1 = needEvent,
                    float_param1 = delayDispatchEvent,
                    source = source
                });
            }
        }
        else
        {
            Coin += _coin;
        }
    }

    public void AddVit(int _vit, string source, bool needEvent = true, float delayDispatchEvent = 0)
    {
        // The recovery clock restarts on every add, including the adds CheckRecoverVit makes, so
        // the next recovery counts from this moment.
        ResetVitTime();
        int oldVit = Vit;
        if (needEvent)
        {
            if (delayDispatchEvent > 0)
            {
                Timer.Register(delayDispatchEvent, () => {
                    Vit += _vit;
                    Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.Data_PlayerVit_Changed, new stUIEventParams()
                    {
                        int_param1 = oldVit,
                        int_param2 = Vit,
                        bool_param1 = needEvent,
                        float_param1 = delayDispatchEvent,
                        source = source
                    });
                });
            }
            else
            {
                Vit += _vit;
                Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.Data_PlayerVit_Changed, new stUIEventParams()
                {
                    int_param1 = oldVit,
                    int_param2 = Vit,
                    bool_param1 = needEvent,
                    float_param1 = delayDispatchEvent,
                    source = source
                });
            }
        }
        else
        {
            Vit += _vit;
        }
    }

    public static bool CheckVit(bool isTop = true)
    {
        // Returns false at 0 Vit or below, and with isTop also shows a localized tip through
        // TipsManager.
        if (Vit < 1)
        {
            if (isTop)
            {
                MonoSingletionBase<TipsManager>.Instance.Add(MonoSingletionBase<LangProxy>.Instance.GetValue("体力不足!"), 2);
            }
                
            return false;
        }
            
        return true;
    }

    public void CheckRecoverVit(bool needEvent)
    {
        if (Vit >= LocalGlobalSetting.MAC_VIT)
        {
            ResetVitTime();
        }
        else
        {
            // Points earned are whole multiples of VIT_RECOVER_TIME since the last reset. For
            // example, with 300 and 750 elapsed, rs is 2.
            int rs = (int)((GameUtil.Time.GetTimeStampByUtcNow() - Prefs.lastRecoverVitTime) / LocalGlobalSetting.VIT_RECOVER_TIME);
            // A clock that has gone backwards gives a negative count, which is clamped to 0.
            rs = UnityEngine.Mathf.Clamp(rs, 0, LocalGlobalSetting.MAC_VIT);
            // Capped so Vit does not pass MAC_VIT. For example, with MAC_VIT 5, Vit 4 and rs 2,
            // only 1 is added.
            if(Vit + rs >= LocalGlobalSetting.MAC_VIT)
            {
                rs = LocalGlobalSetting.MAC_VIT - Vit;
            }    
            if (rs > 0)
            {
                AddVit(rs, "time_recover", needEvent);
            }
        }
    }

    private void ResetVitTime()
    {
        Prefs.lastRecoverVitTime = GameUtil.Time.GetTimeStampByUtcNow();
    }

    public string GetRecoverVitTime()
    {
        // Full Vit shows a zero countdown.
        if (Vit >= LocalGlobalSetting.MAC_VIT)
            return GameUtil.Time.GetTimeStr(0);
        // The time left until the next point, one per 60 seconds since the last reset.
        return GameUtil.Time.GetTimeStr(60 - (int)((GameUtil.Time.GetTimeStampByUtcNow() - Prefs.lastRecoverVitTime) % 60));
    }

    public PrefsGameInfo GetGameInfo(GameType gameType)
    {
        if(games == null)
        {
            games = new System.Collections.Generic.Dictionary<GameType, PrefsGameInfo>();
            Prefs.games.ForEach((p) =>
            {
                games.Add((GameType)p.gId, p);
            });
        }

        // Unknown game types give null, and the callers below use the result directly, so the game
        // needs a record, as InitGamePrefs ensures for QUICKSPOT.
        if(games.TryGetValue(gameType,out var value))
        {
            return value;
        }

        return null;
    }

    public void UnlockGame(GameType gameType)
    {
        var gameInfo= GetGameInfo(gameType);
        gameInfo.IsUnlock = true;
    }

    public void SetLevelCompleted(GameType gameType,int worldId,int levelIndex)
    {
        LogUtil.Log(string.Format("SetLevelCompleted :{0}-{1}-{2}", gameType.ToString(), worldId,levelIndex));
        var gameInfo = GetGameInfo(gameType);
        gameInfo.SetLevelCompleted(worldId, levelIndex);
    }

    public void CompleteGameGuide(GameType gameType)
    {
        LogUtil.Log(string.Format("SetGuide :{0} ", gameType.ToString()));
        var gameInfo = GetGameInfo(gameType);
        gameInfo.IsGuide = true;
    }
   
    public int GetCompletedCount(GameType gameType,int worldId)
    {
        return GetGameInfo(gameType).GetCompleteCount(worldId);
    }
    public int GetCompletedCount(GameType gameType)
    {
        return GetGameInfo(gameType).GetAllCompleteCount();
    }

    public bool IsForceGuide(GameType gameType)
    {
        // The forced guide applies only while no level is completed and the guide flag is unset.
        return GetCompletedCount(gameType)<=0&&!GetGameInfo(gameType).IsGuide;
    }

    public bool IsWorldLock(GameType gameType, int worldId,bool unlockByLogic)
    {
        var world = GetGameInfo(gameType).GetWorld(worldId);
        // A saved unlock wins. Otherwise the world stays locked unless unlockByLogic lets the
        // config rules unlock it, which also sets the saved flag.
        if (world.IsUnlock)
            return false;
        var worldLock = true;
        if(unlockByLogic)
        {
            var config = GameMgr.GetGameConfig(gameType).GetWorld(worldId);
            worldLock = !CheckUnlockWorld(gameType, world, config);
        }
        return worldLock;
    }

    private bool CheckUnlockWorld(GameType gameType, PrefsWorldInfo world, IConfigWorld worldConfig)
    {
        // Returns false when needUnlock is off, which IsWorldLock reports as locked unless the
        // saved flag is set.
        if(!worldConfig.needUnlock)
        {
            return false;
        }
        var worldId = world.worldId;
        var completeCount = GetCompletedCount(gameType, worldId);
        //load or completed or star unlock
        if (completeCount != 0 && completeCount == worldConfig.LevelCount() || (Star >= worldConfig.unlockStar || worldConfig.uId == 1))
        {
            world.IsUnlock = true;
            return true;
        }
        return false;
    }
    public bool CheckUnlockWorld(GameType gameType, int worldId)
    {
        var world = GetGameInfo(gameType).GetWorld(worldId);
        var worldConfig = GameMgr.GetGameConfig(gameType).GetWorld(worldId);
        return CheckUnlockWorld(gameType, world, worldConfig);
    }


    private void HandleConfig()
    {
        if(prefsInfo==null)
        {
            prefsInfo = new PrefsInfo();
        }
        
        // Version 0 gets starting Vit and Coin, zero stars and a fresh recovery clock.
        switch(prefsInfo.version)
        {
            case 0:
                prefsInfo.user.vit = LocalGlobalSetting.INIT_VIT;
                prefsInfo.user.star = 0;
                prefsInfo.user.coin = LocalGlobalSetting.INIT_COIN;
                ResetVitTime();
                break;
            case 1:
                break;
        }
        // Runs without events and before the game record setup, so Vit earned since the last saved
        // reset is added on load.
        CheckRecoverVit(false);

        if (InitGamePrefs(GameType.QUICKSPOT))
        {
            // The version is bumped and written to storage only when InitGamePrefs created or
            // first filled the record, so starting stats are not reapplied on the next load.
            prefsInfo.version++;
            SaveData(true);
        }

    }

    private bool InitGamePrefs(GameType gameType)
    {
        bool needSave = false;
        // Finds the record by gId, and a missing one is created and added.
        var prefsGameInfo = prefsInfo.games.Find(p => p.gId == (int)gameType);
        if(prefsGameInfo==null)
        {
            prefsGameInfo = new PrefsGameInfo
            {
                gId = (int)gameType
            };
            prefsInfo.games.Add(prefsGameInfo);
            needSave = true;
        }
        var version = prefsGameInfo.version;
        switch(version)
        {
            case 0:
                // Version 0 builds one world record per config world, each level filled from its
                // config with its position counting from 0.
                prefsGameInfo.version = 1;
                prefsGameInfo.IsUnlock = true;
                var worldConfigs = GameMgr.GetGameConfig(gameType).Worlds;
                foreach (var config in worldConfigs)
                {
                    var prefsWorldInfo = new PrefsWorldInfo
                    {
                        worldId = config.uId
                    };
                    var i = 0;
                    foreach (var c in config.Levels)
                    {
                        var prefsLevelInfo = new PrefsLevelInfo().Fill(c,i++, false);
                        prefsWorldInfo.levels.Add(prefsLevelInfo);
                    }
                    prefsGameInfo.worlds.Add(prefsWorldInfo);
                }
                needSave = true;
                break;
            case 1:
                // On later loads, the extra generated levels stored in the last world are
                // rebuilt; no level is current yet (index -1), so none is added. An empty worlds
                // or levels list makes Last() throw.
                var lastWorld = prefsGameInfo.worlds.Last();
                var lastLevel = lastWorld.levels.Last();
                Singleton<QuickspotManager>.Instance.DisposeTempConfig(GetGameInfo(gameType), lastLevel.worldId, -1);
                break;
        }

        return needSave;
    }
}
