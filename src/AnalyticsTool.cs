/*
 * Sends analytics events through ThirdSDK. Each event that carries parameters is sent a second
 * time under a name suffixed by whether the player is still on the install day. The single shared
 * instance, reached through inst, owns one scratch dictionary that GetTempDic clears and hands
 * out. The string-pair EventBuild fills that dictionary and passes it to the dictionary
 * EventBuild, which copies every value as a string before sending. IsFirstDay asks an Android Java
 * class for the end of the install day and compares it with the current UTC time in milliseconds.
 */
using System;
using System.Collections.Generic;
using ThirdSdk;
using UnityEngine;

public class AnalyticsTool {
    /// <summary>
    /// Unix epoch in UTC; CurrentTimeMillis counts from it, and IsFirstDay compares that count with
    /// firstDayTimestampDayMax.
    /// </summary>
    private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    private static readonly AnalyticsTool _inst = new AnalyticsTool();

    /// <summary>
    /// Scratch dictionary shared by every caller of GetTempDic. Its contents last only until the
    /// next call clears it, so a caller that needs to keep them must copy them first.
    /// </summary>
    private Dictionary<string, object> tempDictionary = new Dictionary<string, object>();
    /// <summary>
    /// Stays zero until the Java class has answered; IsFirstDay queries it only while this is not
    /// positive.
    /// </summary>
    private static long firstDayTimestamp = 0;  // 安装时间
    private static long firstDayTimestampDayMax = 0;  // 安装时间-当天最晚的时间

    public static AnalyticsTool inst {
        get {
            return _inst;
        }
    }

    private AnalyticsTool() {

    }



    /// <summary>
    /// Clears and returns the same instance on every call rather than a new dictionary;
    /// GetDeviceInfo and the string-pair EventBuild both write into it.
    /// </summary>
    public Dictionary<string, object> GetTempDic() {
        tempDictionary.Clear();
        return tempDictionary;
    }

    /// <summary>
    /// Reads eventParams as alternating key and value, so ("level","3","mode","hard") becomes
    /// {level:3, mode:hard}. With an odd count nothing is sent at all, and a repeated key makes
    /// Dictionary.Add throw.
    /// </summary>
    public void EventBuild(string eventType, params string[] eventParams) {
        Dictionary<string, object> dic = GetTempDic();
        if(eventParams.Length % 2 == 0) {
            for (int i = 0; i < eventParams.Length; i += 2) {
                string key = eventParams[i];
                string value = eventParams[i+1];
                dic.Add(key, value);
            }
            // The dictionary overload copies the entries into a new dictionary, so later reuse of
            // the scratch dictionary does not change what was sent.
            EventBuild(eventType, dic);
        }
       
    }

    /// <summary>
    /// Each value is converted to a string in a fresh dictionary, and the event is sent twice: once
    /// under eventType, and once with "_0" appended while IsFirstDay is true or "_24" otherwise.
    /// For example, "win" on the install day sends both "win" and "win_0". A null eventParameter
    /// sends both events with an empty dictionary.
    /// </summary>
    public void EventBuild(string eventType, Dictionary<string, object> eventParameter) {
        var dic = new Dictionary<string, object>();
        if (eventParameter != null) {
            foreach (var kvp in eventParameter) {
                dic.Add(kvp.Key, kvp.Value.ToString());
            }
        }
        ThirdSdk.ThirdSDK.inst.SendAnalyticsEvent(eventType, dic);
        if (IsFirstDay()) {
            ThirdSdk.ThirdSDK.inst.SendAnalyticsEvent(eventType + "_0", dic);
        } else {
            ThirdSdk.ThirdSDK.inst.SendAnalyticsEvent(eventType + "_24", dic);
        }
    }


    /// <summary>
    /// Sends one event with no parameters and no install-day copy.
    /// </summary>
    public void EventBuild(string eventType) {
        ThirdSdk.ThirdSDK.inst.SendAnalyticsEvent(eventType, null);
    }

    public void CheckSendDeviceInfo() {
    }


    /// <summary>
    /// Collects device, application and screen properties as strings into the shared scratch
    /// dictionary and returns it. The result is therefore emptied by the next GetTempDic or
    /// string-pair EventBuild call.
    /// </summary>
    public Dictionary<string, object> GetDeviceInfo() {
        //参考 https://docs.unity.cn/cn/2021.3/ScriptReference/SystemInfo.html
        //https://docs.unity.cn/cn/2021.3/ScriptReference/Application.html

        var deviceId = SystemInfo.deviceUniqueIdentifier;// 设备的唯一识别符。 如果不支持该方法，那么会返回字符串 “n/a”。支持的平台为 iOS, Android, WP8, PSVita, tvOS, Facebook, XBOX ONE
        var deviceName = SystemInfo.deviceName; // 设备的用户定义名称，例如“My iPhone”。 不是所有的平台都支持该方法。 如果不支持，将返回字符串 “n/a”。 支持的平台为 iOS，Android，WiiU，tvOS，XBOX ONE，Stadia和Android手提电脑
        var deviceModel = SystemInfo.deviceModel; // 设备的模式（例如 “iPad1,1”）。不是所有的平台都支持该方法。 如果不支持，将返回字符串 “n/a” 支持的平台为 iOS, Android, tvOS
        var processorType = SystemInfo.processorType;// 该设备搭载的处理器的名称。不是所有的平台都支持该方法。 如果不支持，将返回字符串 “n/a” 。支持的平台为 iOS, Android, WiiU, WP8, PSVita, tvOS, Facebook, WebGL, PS4, PSM, Switch
        var processorCount = SystemInfo.processorCount.ToString();// 该设备搭载的逻辑处理器数量
        var memorySize = SystemInfo.systemMemorySize.ToString(); //系统的物理内存，单位为兆字节 MB，在移动端内存不固定
        var operatingSystem = SystemInfo.operatingSystem; // 返回操作系统的类型及版本，可能是“Windows 7 Service Pack 1 (6.1.7601) (64bit)”，“Mac OS X 10.4.2”，等等不同系统的值
        string iOSGeneration = string.Empty;//系统为Apple iOS设备时的Generation。若为其他设备，返回string.Empty。
        string iOSSystemVersion = string.Empty;//系统为Apple iOS设备时的SystemVersion。若为其他设备，返回string.Empty。
        string iOSVendorIdentifier = string.Empty;//系统为Apple iOS设备时的VendorIdentifier。若为其他设备，返回string.Empty。
        string version = Application.version;//填充的应用程序版本号
        string platform = Application.platform.ToString();//应用程序运行的平台
        string systemLanguage = Application.systemLanguage.ToString();//检测系统语言, 返回设备当前配置的首选语言的类型
        string unityVersion = Application.unityVersion; //应用程序的Unity版本
        string installMode = Application.installMode.ToString();//启动器解释您的应用程序是如何安装在用户系统上的
        string sandboxType = Application.sandboxType.ToString(); // 检测是否应用程序在屏蔽环境中执行(App Store Sandbox)
        string screenWidth = Screen.width.ToString();//返回当前屏幕的宽度, 以像素为单位
        string screenHeight = Screen.height.ToString(); //返回当前屏幕的高度, 以像素为单位
        string screenDPI = Screen.dpi.ToString();//像素单位的屏幕分辨率（DPI=Pixels Per Inch）
        string screenOrientation = Screen.orientation.ToString(); //返回当前屏幕定位
        string screenResolution = string.Format("{0} x {1} @ {2}Hz",Screen.currentResolution.width.ToString(), Screen.currentResolution.height.ToString(), Screen.currentResolution.refreshRate.ToString());//Screen.currentResolution 返回当前全屏显示的分辨率。
        string useWifi = (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork).ToString();//检测设备是否连接到WiFi(局域网)
        var graphicsDeviceID = SystemInfo.graphicsDeviceID.ToString();//图形设备的标识码
        var graphicsDeviceName = SystemInfo.graphicsDeviceName;//图形设备的名称
        var graphicsDeviceType = SystemInfo.graphicsDeviceType.ToString();//图形设备的类型
        var graphicsDeviceVendor = SystemInfo.graphicsDeviceVendor;//图形设备的生产商
        var graphicsDeviceVendorID = SystemInfo.graphicsDeviceVendorID.ToString();//图形设备的生产商ID代码
        var graphicsDeviceVersion = SystemInfo.graphicsDeviceVersion;//图形设备所支持的Graphics Library的版本
        var graphicsMemorySize = SystemInfo.graphicsMemorySize.ToString();//视频RAM容量（单位:MB）。对于console端，这是显存和主存大小之和（单位:MB）。

        // The three iOS fields are always stored as empty strings, since nothing above assigns
        // them.
        var dic = GetTempDic();
        dic["DeviceId"] = deviceId;
        dic["DeviceName"] = deviceName;
        dic["DeviceModel"] = deviceModel;
        dic["ProcessorType"] = processorType;
        dic["ProcessorCount"] = processorCount;
        dic["MemorySize"] = memorySize;
        dic["OperatingSystem"] = operatingSystem;
        dic["IOSGeneration"] = iOSGeneration;
        dic["IOSSystemVersion"] = iOSSystemVersion;
        dic["IOSVendorIdentifier"] = iOSVendorIdentifier;

        dic["version"] = version;
        dic["Platform"] = platform;
        dic["systemLanguage"] = systemLanguage;
        dic["UnityVersion"] = unityVersion;
        dic["InstallMode"] = installMode;
        dic["SandboxType"] = sandboxType;
        dic["ScreenWidth"] = screenWidth;
        dic["ScreenHeight"] = screenHeight;
        dic["ScreenDPI"] = screenDPI;
        dic["ScreenOrientation"] = screenOrientation;
        dic["ScreenResolution"] = screenResolution;
        dic["UseWifi"] = useWifi;
        dic["GraphicsDeviceID"] = graphicsDeviceID;
        dic["GraphicsDeviceName"] = graphicsDeviceName;
        dic["GraphicsDeviceType"] = graphicsDeviceType;
        dic["GraphicsDeviceVendor"] = graphicsDeviceVendor;
        dic["GraphicsDeviceVendorID"] = graphicsDeviceVendorID;
        dic["GraphicsDeviceVersion"] = graphicsDeviceVersion;
        dic["GraphicsMemorySize"] = graphicsMemorySize;

        return dic;
    }


    /// <summary>
    /// While firstDayTimestamp is not positive, fetches the install timestamp and the last moment
    /// of the install day from an Android Java class through JNI. It returns true when the current
    /// UTC time has not passed that day end. Any exception from the Java bridge is logged and false
    /// is returned.
    /// </summary>
    public static bool IsFirstDay() { // 是否是第一天玩
        if (firstDayTimestamp <= 0) {
            try {
                AndroidJavaObject cls = new AndroidJavaObject("com.cytarex.utils.mopub.AndroidAnalyticsTool");
                firstDayTimestamp = cls.CallStatic<long>("getInstallTimestamp");
                firstDayTimestampDayMax = cls.CallStatic<long>("getInstallDayLastTime");
                // Only the day-end value decides the answer; the install timestamp is stored but
                // not compared.
                var result = CurrentTimeMillis() <= firstDayTimestampDayMax;
                Debug.Log("firstDayTimestamp = " + firstDayTimestamp + ", firstDayTimestampDayMax = " + firstDayTimestampDayMax + ", result = " + result);
                return result;
            } catch (Exception e) {
                Debug.Log("ERROR in IsFirstDay");
                Debug.LogException(e);

            }
        }
        return CurrentTimeMillis() <= firstDayTimestampDayMax;
    }

    /// <summary>
    /// Milliseconds since the Unix epoch from the UTC clock, so the device time zone has no effect;
    /// the fractional part is dropped by the cast to long.
    /// </summary>
    public static long CurrentTimeMillis() {
        return (long) (DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
    }
}
