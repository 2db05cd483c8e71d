using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Log工具类
/// </summary>
public class LogUtil
{
    static LogUtil()
    {
        showLog = PlayerPrefs.GetInt("test_log") == 1 || File.Exists(Path.Combine(Application.persistentDataPath, "log.bin"));
    }
    /// <summary>控制Log打印开关</summary>
    static bool showLog;
    /// <summary>
    /// Log开关属性
    /// </summary>
    public static bool isLogOn
    {
        get { return showLog; }
        set
        {
            PlayerPrefs.SetInt("test_log", value ? 1 : 0);
            showLog = value;
        }
    }
    /// <summary>
    /// Logs message to the Unity Console.
    /// </summary>
    /// <param name="msg">msg what you want to log to the console.</param>
    public static void Log(object msg)
    {
        if(showLog)
            Debug.Log(msg);
    }
    /// <summary>
    /// Logs message to the Unity Console.
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="context"></param>
    public static void Log(object msg,UnityEngine.Object context)
    {
        if (showLog)
            Debug.Log(msg,context);
    }
    /// <summary>
    /// A variant of Debug.Log that logs an error message to the console.
    /// </summary>
    /// <param name="msg"></param>
    public static void LogError(object msg)
    {
        if (showLog)
            Debug.LogError(msg);
    }
    /// <summary>
    /// A variant of Debug.Log that logs an error message to the console.
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="context"></param>
    public static void LogError(object msg, UnityEngine.Object context)
    {
        if (showLog)
            Debug.LogError(msg, context);
    }
    /// <summary>
    /// A variant of Debug.Log that logs an warning message to the console.
    /// </summary>
    /// <param name="msg"></param>
    public static void LogWarning(object msg)
    {
        if (showLog)
            Debug.LogWarning(msg);
    }
    /// <summary>
    /// Logs an exception message to the Unity Console.
    /// </summary>
    /// <param name="msg"></param>
    public static void LogException(Exception msg)
    {
        if (showLog)
            Debug.LogException(msg);
    }
}
