/*
 * Fixed game settings: SDK and economy constants, scene and layer names, the design resolution, a
 * lazily computed scale factor, palette colours and reward icon names. Most values are const and
 * are compiled into callers, while the static ints can be changed at runtime. Colour lookups go
 * through GetGameItemColor, which has a fallback. Resource paths are built per game type.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalGlobalSetting
{
    #region SDK 参数

    // 调试模式
    public const bool IS_GAME_DEBUG = false;

    public const GameType DEFAULT_GAME = GameType.QUICKSPOT;
    /// <summary>
    /// Static rather than const, so it can be reassigned at runtime.
    /// </summary>
    public static int UNLOCK_AD_LEVEL = 3;
    // 资源预加载关卡差 
    public static int AUTO_LOAD_LEVEL_RES_LEVEL_DT = 5;
    public const int GAME_RESURGENCE_ADD_TIME = 60;

    #endregion

    #region 游戏数值
    // 初始金币
    public const int INIT_COIN = 50;
    // 初始体力
    public const int INIT_VIT = 5;
    // 游戏暂时获得金币
    public const int GAME_AD_ADD_COIN = 25;
    public const int GAME_HELP_REMOTE_COIN = 25;
    public const int GAME_COMPLETE_ADD_COIN = 5;
    public const int GAME_COMPLETE_MULTIPLE = 5;
    public const int MAC_VIT = 5;
    // 体力恢复时间
    public const long VIT_RECOVER_TIME = 60;
    // 游戏消耗体力
    public const int GAME_CONSUME_VIT = 1;
    public const int GAME_WIN_ADD_VIT = 1;
    #endregion

    #region 常用资源
    /// <summary>
    /// One shared WaitForEndOfFrame instance that coroutines can yield again and again instead of
    /// allocating a new one each frame.
    /// </summary>
    public static readonly WaitForEndOfFrame Wait1FPS = new WaitForEndOfFrame();

    public static string RATEUS_URL
    {
        get
        {
            return "";
        }
    }

    public static string SHARE_URL
    {
        get {
            return "";
        }
    }

    public static string FACEBOOK_URL
    {
        get
        {
            return "";
        }
    }

    public const string SCENE_HOME = "Home";
    public const string SCENE_LAUNCHER = "GameLauncher";
    public const string SCENE_LOADING = "Loading";
    public const string LAYER_FORWARD_UI = "ForwardUI";
    public const string DIALOG_UI = "DialogUI";
    public const int MAX_LEVEL = 200;

    // 设计尺寸
    public const float SCENE_HEIGHT = 1920;
    public const float SCENE_WIDTH = 1080;
    public const float MAC_SCALE = 3;

    /// <summary>
    /// -1 marks the factor as not yet computed; the real value is fetched once, on the first
    /// AppScaleFactor access, and then reused.
    /// </summary>
    private static float _AppScaleFactor = -1;

    public static float AppScaleFactor
    {
        get
        {
            if (_AppScaleFactor == -1)
            {
                _AppScaleFactor = GameUtil.GetScaleFactor();
            }
            return _AppScaleFactor;
        }
    }
    #endregion

    private static readonly List<Color> GameItemColor = new List<Color>() {
        ColorUtil.HexToColor("e6477fff"),
        ColorUtil.HexToColor("ec8349ff"),
        ColorUtil.HexToColor("f2b512ff"),
        ColorUtil.HexToColor("99c835ff"),
        ColorUtil.HexToColor("55c052ff"),
        ColorUtil.HexToColor("f165a0ff"),
        ColorUtil.HexToColor("dd58ccff"),
        ColorUtil.HexToColor("a24ed2ff"),
        ColorUtil.HexToColor("725dcbff"),
        ColorUtil.HexToColor("646fdfff"),
        ColorUtil.HexToColor("4194dbff"),
        ColorUtil.HexToColor("1eb4d4ff"),
        ColorUtil.HexToColor("27b491ff")
    };
    public static Color GetGameItemColor(int index) {
        // An index at or past the end falls back to the first colour: with 13 entries, index 13
        // returns entry 0. A negative index passes this test and throws.
        if (LocalGlobalSetting.GameItemColor.Count > index) {
            return LocalGlobalSetting.GameItemColor[index];
        }
        return LocalGlobalSetting.GameItemColor[0];
    }

    /// <summary>
    /// Uses the enum name, so QUICKSPOT and "bg" give "Games/QUICKSPOT/bg".
    /// </summary>
    public static string GetResPath(GameType gameType, string name) {
        return string.Format("Games/{0}/{1}", gameType, name);
    }

    /// <summary>
    /// Maps reward keys to icon sprite names; UIRewardsBigIco below has no coin3 entry, so lookups
    /// there must not assume the same keys.
    /// </summary>
    public static readonly Dictionary<string, string> UIRewardsIco = new Dictionary<string, string>() {
        { "coin0" ,"gift-coins-1"},
        {"coin1","gift-coins-2"},
        {"coin2","gift-coins-3"},
        {"coin3","commodity3"},
        {"halfOff","gift-free50" },
        {"oneMore" ,"gift-palyagain-coins"},
        {"xp" , "gift-xp"}
    };

    public static readonly Dictionary<string, string> UIRewardsBigIco = new Dictionary<string, string>() {
        { "coin0" ,"gift-big-coins-1"},
        {"coin1","gift-big-coins-2"},
        {"coin2","gift-big-coins-3"},
        {"halfOff","gift-big-free50" },
        {"oneMore" ,"gift-big-palyagain-coins"},
        {"xp" , "gift-big-xp"}
    };

    /// <summary>
    /// Keys are a tier name and a step from 0 to 2, such as "REGULAR 1".
    /// </summary>
    public static readonly Dictionary<string, Color> sectionItemColor = new Dictionary<string, Color>
    {
        {"NOVICE 0",ColorUtil.HexToColor("99c835ff") },
        {"NOVICE 1",ColorUtil.HexToColor("55c052ff") },
        {"NOVICE 2",ColorUtil.HexToColor("27b491ff") },
        {"REGULAR 0",ColorUtil.HexToColor("1eb4d4ff") },
        {"REGULAR 1",ColorUtil.HexToColor("4194dbff") },
        {"REGULAR 2",ColorUtil.HexToColor("2b7cd8ff") },
        {"ADVANCED 0",ColorUtil.HexToColor("f2b512ff") },
        {"ADVANCED 1",ColorUtil.HexToColor("f6921dff") },
        {"ADVANCED 2",ColorUtil.HexToColor("ec7534ff") },
        {"EXPERT 0",ColorUtil.HexToColor("f165a0ff") },
        {"EXPERT 1",ColorUtil.HexToColor("dd58ccff") },
        {"EXPERT 2",ColorUtil.HexToColor("e6477fff") },
        {"MASTER 0",ColorUtil.HexToColor("a24ed2ff") },
        {"MASTER 1",ColorUtil.HexToColor("725dcbff") },
        {"MASTER 2",ColorUtil.HexToColor("646fdfff") }
    };


}
