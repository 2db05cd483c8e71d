/// <summary>
/// 游戏存储数据在PlayerPrefs对应的名字
/// </summary>
public static class PrefsKey
{
    // 游戏数据
    public const string KEY_GAME_DATA = "game_data";

    //货币相关
    public const string CHAR_COIN = "char_coin";
    /// <summary>
    /// Each value is a PlayerPrefs key string. Two constants with the same string would read and
    /// write the same stored entry.
    /// </summary>
    public const string CHAR_STAR = "char_star";

    //关卡相关
    public const string NORMAL_CUR_LEVEL = "normal_cur_level";            //当前开放的关卡,不对外
    /// <summary>
    /// The distinct string keeps this entry separate from the one stored under NORMAL_CUR_LEVEL.
    /// </summary>
    public const string NORMAL_CUR_LEVEL_DATA = "normal_cur_level_data";  //当前开放的关卡数据
    public const string NORMAL_FINISHED_LEVEL = "normal_finished_level";  // 完成关卡排行榜数据


    // 应用评分相关
    public const string APP_IS_RATE_UNLOCK = "app_is_rate_unlock";
    /// <summary>
    /// PlayerPrefs stores only int, float and string values. Flags like this one and the time below
    /// must therefore be saved in one of those forms.
    /// </summary>
    public const string APP_IS_RATED = "app_is_rated";
    public const string APP_LAST_RATE_TIME = "app_last_rate_time";
    public const string APP_COMPLETE_LEVELS = "app_complete_levels";

	// 广告解锁相关
    public const string APP_IS_AD_UNLOCK = "app_is_ad_unlock";

	// 激励广告解锁
    public const string APP_IS_REWARD_AD_UNLOCK = "app_is_reward_ad_unlock";

    //非重要的用户数据
    //充值过的用户
    public const string KEY_IS_RECHARGE_USER = "is_recharge_user";
    public const string KEY_IS_COIN_TIP_USER = "is_coin_tip_user";
    //处理锁定帧率
    public const string FRAME_RATE = "frame_rate";
    // 是否推送设备信息
    public const string IS_SEND_DEVICE_INFO = "is_send_device_info";
    //引导是否已完成
    public const string TUTORIAL_FINISH_IDS = "tutorial_finish_ids";
    // 声音相关
    public const string KEY_SOUND_EFFECT = "sound_effect";
    public const string KEY_SOUND_MUSIC = "sound_music";
}
