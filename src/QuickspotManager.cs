/*
 * Serves the quickspot game's configuration and scene entry. Worlds and Levels are parsed once
 * from IxleniaConfig and cached. PlayGame stores the chosen world, level and mode in the shared
 * gameInfo, then either resets the running controller or loads the game scene. DisposeTempConfig
 * appends generated levels, which are randomly drawn existing levels given the next uId. This
 * keeps Levels as long as the saved world record and leaves at least two levels after the current
 * one.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using ixlenia;

/// <summary>
/// Use for:快速点击
/// </summary>
public class QuickspotManager : Singleton<QuickspotManager>,IGameMgr,IGameConfig
{
    #region IGameMgr implementation

    private const string sceneName = "GameQUICKSPOT";
    /// <summary>
    /// Static and shared, and PlayGame writes into it, so it must be non-null by then.
    /// </summary>
    public static GameInfo gameInfo;

    List<IConfigWorld> _worlds;
    List<IConfigLevel> _levels;
    public List<IConfigWorld> Worlds
    {
        get
        {
            if(_worlds==null)
            {
                _worlds = IxleniaConfig.getConfig().worlds.ToWorlds<GameConfigWorld>();
            }
            return _worlds;
        }
    }

    public List<IConfigLevel> Levels
    {
        get
        {
            if (_levels == null)
            {
                _levels = IxleniaConfig.getConfig().levels.ToLevels<GameConfigLevel>();
            }
            return _levels;
        }
    }

    public IConfigLevel Create(int uid, IConfigLevel model,bool isTemp)
    {
        var gameLevel = new GameConfigLevel();
        gameLevel.Fill(uid, model, isTemp);
        // A generated level joins the world of the level it follows, the last one in Levels.
        gameLevel.worldId = Levels[Levels.Count - 1].worldId;
        return gameLevel;
    }

    public GameInfo GetGameInfo()
    {
        return gameInfo;
    }


    public void Preload()
    {
        // Preload reaches the controller only when the game scene is already active.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == sceneName)
        {
            SingleSceneMonoSingleton<Games.Quickspot.QuickspotGameController>.Instance.Preload();
        }
    }
    #endregion
    /// <summary>
    /// 开始游戏
    /// </summary>
    public void PlayGame(int worldId, int levelIndex, GameInfo.MODE mode)
    {
        gameInfo.SetGameInfo(worldId, levelIndex, mode);
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == sceneName)
        {
            SingleSceneMonoSingleton<Games.Quickspot.QuickspotGameController>.Instance.ResetGame();
        }
        else
        {
            SceneMgr.LoadSceneAsync(sceneName, true);
        }
    }

    public void ResurgenceGame()
    {
        SingleSceneMonoSingleton<Games.Quickspot.QuickspotGameController>.Instance.ResurgenceGame(LocalGlobalSetting.GAME_RESURGENCE_ADD_TIME);
    }

    #region 补充关卡
    /// <summary>
    /// Draw pool for RandomGet, refilled from all of Levels, generated ones included, whenever it
    /// is empty.
    /// </summary>
    List<IConfigLevel> tempLevels = new List<IConfigLevel>();
    public void DisposeTempConfig(prefs.PrefsGameInfo prefsGameInfo,int currentWorldId, int currentLevelIndex)
    {
        var world = prefsGameInfo.GetWorld(currentWorldId);
        // Levels holds the worlds' levels one world after another, so the world's stored levels
        // and the current index count from where the world starts in it.
        var start = Levels.FindIndex(p => p.worldId == currentWorldId);
        // When the save holds more levels for this world than Levels has from start on, generated
        // levels fill the gap. For example, start 5, 8 saved levels and 10 in Levels adds 3.
        if(start + world.levels.Count>Levels.Count)
        {
            for(var i=Levels.Count;i< start + world.levels.Count;i++)
            {
                var last = Levels[Levels.Count - 1];
                var item = RandomGet();
                // Each generated level takes the uId after the current last one.
                var temp=Create(last.uId + 1, item,true);
                Levels.Add(temp);
            }
            this.GetWorld(currentWorldId).Dispose();
        }
            // Example: with two worlds of 5 levels and current index 3 in the second (8 in
            // Levels), count is 0, so one more level is appended. Each new level is also saved
            // into the world record.
            var count = start + currentLevelIndex - (Levels.Count - 2);
            Debug.LogWarningFormat(">>>>>>>>>>{0}-{1}      {2}",currentWorldId,currentLevelIndex, count);
            if (count >= 0)
            {
                for (var i = 0; i < count+1; i++)
                {
                    var last = Levels[Levels.Count - 1];
                    var item = RandomGet();
                    var temp = Create(last.uId + 1, item,true);
                    Levels.Add(temp);
                    this.GetWorld(temp.worldId).Dispose();
                    var lastLevelInfo = world.levels[world.levels.Count - 1];
                    world.levels.Add(new prefs.PrefsLevelInfo().Fill(temp, temp.GetLevelIndex()+1, true));
                }
            }
        
    }

    IConfigLevel RandomGet()
    {
        if(tempLevels.Count==0)
        {
            tempLevels.AddRange(Levels);
        }
        // Draws without replacement, so every pooled level is used once before the pool refills.
        var index= UnityEngine.Random.Range(0, tempLevels.Count);
        var config = tempLevels[index];
        tempLevels.RemoveAt(index);
        return config;
    }
    #endregion
}
