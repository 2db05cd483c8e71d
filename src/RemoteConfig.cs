/*
 * Holds remotely delivered ad and reward settings in a lazily created singleton, whose field
 * initializers serve as local defaults. Init parses a JSON string with LitJson into a new
 * instance. It then forwards the string settings to Android through a Java class's static
 * WriteString method. An empty string, or any exception while parsing or forwarding, replaces the
 * instance with defaults, and errors are also passed to ThirdSDK's RecordException.
 */
using ThirdSdk;
using UnityEngine;
using LitJson;

[System.Serializable]
public class RemoteConfig {
    
    private static RemoteConfig _Instance;
    /// <summary>
    /// Kept only as a handle for CallStatic, and created anew on each WriteProperties call.
    /// </summary>
    private static AndroidJavaObject gameConfig;

    public static RemoteConfig Instance {
        get {
            if (_Instance == null) {
                _Instance = new RemoteConfig();
            }
            return _Instance;
        }
        private set { _Instance = value; }
    }

    // 是否已初始化
    public bool isInited = false;

    public float APP_RESUME_TIME_AD = 5;
    //------ Remote的设置 ---------
    // 是否启用RP，启动RP将会在通关后获得Reward，并弹出一个窗口供玩家选择。
    public bool isEnableRP = true;
    // 是否启用H5
    public bool isEnableH5 = false;
    // 插屏广告时间间隔
    public int intAdTimeDt = 10;
    // 此关卡前普通3选项已获得奖励
    public int levelLimitFinishLevelRed = 50;
    // 结算奖励倍率调整参数
    public double levelCompleteRate = 1;
    // WinManu奖励倍率调整参数
    public double levelWinMenuRate = 1;
    // 40-50关直接弹出激活红包 0代表关闭此功能
    public int redIntCallThreshold = 5;

    // 闯关次数50开启插屏广告
    public int redIntCallFloor2 = 50;
    // 在玩激活红包之后，每闯关过2次显示插屏广告
    public int redIntCallThreshold2 = 2;
    // 红包来源2游戏app_id
    public string d_app_id = "YOUR_APP_ID";
    public string d_app_key = "YOUR_APP_KEY";
    public string d_game_app_id = "YOUR_GAME_APP_ID";
    // 插屏广告唯一标识
    public string dint_unit_id = "0";
    //激励视频唯一标识
    public string drv_unit_id = "YOUR_RV_UNIT_ID";
    public string dntv_unit_id = "0";
    //推送时间周期
    public string d_periods = "0,2400";
    public string d_enabled = "1";
    //推送概率
    public string d_chance = "0.5";
    public string d_loc = "39.26,41.03,115.25,117.30,38.33,40.15,116.42,118.04,30.40,31.53,120.52,122.12,22.26,23.56,112.57,114.03,22.24,22.52,113.46,114.37,29.11,30.33,118.21,120.30,30.05,31.26,102.54,104.53";
    public string d_chance_arr = "1.0,0.3,0.1,0";

    public MonkeyConfig monkeyConfig;
    public BattleConfig battleConfig;

    public static void Init(string json) {
        try {
            if(!string.IsNullOrEmpty(json)) {
                // LitJson fills public fields by name, so keys missing from the JSON keep their
                // initializer values.
                _Instance = JsonMapper.ToObject<RemoteConfig>(json);
                // Must run after _Instance is assigned, because WriteProperties reads the values
                // through Instance.
                WriteProperties();
                Debug.Log("RemoteConfig::Init() json applied! defaultRate = " + _Instance.monkeyConfig?.defaultRate);
            } else {
                Debug.Log("RemoteConfig::Init() json null!");
                _Instance = new RemoteConfig();
            }
        } catch(System.Exception e) {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
            // Also reached when WriteProperties rethrows; values already written to the Java side
            // before the failure stay there.
            _Instance = new RemoteConfig();
            // RemoteConfig解析失败，适用于本地默认设置。
            ThirdSDK.inst.RecordException(e);
        }
    }


    private static void WriteProperties()
    {
        try
        {
            gameConfig = new AndroidJavaObject("com.cytarex.utils.mopub.GameConfig");
            // Only these string fields are forwarded; the numeric, bool and nested config fields
            // stay on the C# side.
            WriteProperty(gameConfig, "d_app_id", Instance.d_app_id);
            WriteProperty(gameConfig, "d_app_key", Instance.d_app_key);
            WriteProperty(gameConfig, "d_game_app_id", Instance.d_game_app_id);
            WriteProperty(gameConfig, "dint_unit_id", Instance.dint_unit_id);
            WriteProperty(gameConfig, "drv_unit_id", Instance.drv_unit_id);
            WriteProperty(gameConfig, "dntv_unit_id", Instance.dntv_unit_id);
            WriteProperty(gameConfig, "d_periods", Instance.d_periods);
            WriteProperty(gameConfig, "d_enabled", Instance.d_enabled);
            WriteProperty(gameConfig, "d_chance", Instance.d_chance);
            WriteProperty(gameConfig, "d_loc", Instance.d_loc);
            WriteProperty(gameConfig, "d_chance_arr", Instance.d_chance_arr);
        }
        catch (System.Exception e)
        {
            System.Console.WriteLine(e);
            throw;
        }
    }

    private static void WriteProperty(AndroidJavaObject gameConfig,string key,string value)
    {
        try
        {
            // Each key and value go to the Java class's static WriteString; exceptions are logged
            // and rethrown up to Init.
            gameConfig.CallStatic("WriteString", key, value);
        }
        catch (System.Exception e)
        {

            System.Console.WriteLine(e);
            throw;
        }

    }

}
