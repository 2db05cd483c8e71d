/*
 * The inst property keeps one BattleConfig on RemoteConfig.Instance and creates it with the
 * defaults below on first access if none is stored there.
 */
using ThirdInnerSdk;
using UnityEngine;

public class BattleConfig
{
    public static BattleConfig inst
    {
        get
        {
            if (RemoteConfig.Instance.battleConfig == null)
            {
                RemoteConfig.Instance.battleConfig = new BattleConfig();
            }

            return RemoteConfig.Instance.battleConfig;
        }
    }

    /// <summary>
    /// 切换组的时间间隔s
    /// </summary>
    public int changeGroupTimeDt = 20 * 60 * 1000;

    /// <summary>
    /// //心跳包信号的时间间隔
    /// </summary>
    public int HEART_DT_MIN = 9 * 60;

    public int HEART_DT_MAX = 11 * 60;
}
