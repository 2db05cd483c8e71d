/*
 * Holds red-packet and billing tuning values. The inst property keeps one instance on
 * RemoteConfig.Instance and creates it with the defaults below when none is stored there.
 */
using ThirdInnerSdk;
using UnityEngine;

public class MonkeyConfig
{
    public static MonkeyConfig inst
    {
        get
        {
            if (RemoteConfig.Instance.monkeyConfig == null)
            {
                RemoteConfig.Instance.monkeyConfig = new MonkeyConfig();
            }

            return RemoteConfig.Instance.monkeyConfig;
        }
    }
    
    
    public double defaultRate = 0.33;//默认的点击计费

    public int ControlStep1Lv = 96; //拿到红包进行混淆关卡开始阶段1
    public double ControlStep1Value =0.25;
    public int ControlStep2Lv = 98; //拿到红包进行混淆关卡开始阶段2
    public double ControlStep2Value =0.25;
    public int ControlStep3Lv = 99; //拿到红包进行混淆关卡开始阶段3
    public double ControlStep3Value =0.25;
    public bool ActiveNotice = true;//是否需要公告 (红包sdk的公告)


    /// <summary>
    /// Both bounds default to 100, so by default the range contains only the value 100.
    /// </summary>
    public double RedPackMinValue = 100d; //红包中会随机这两个数字之间的数字

    public double RedPackMaxValue = 100d;
}
