/*
 * Keeps settings in memory as a map from key to the JSON text of each value. The map is loaded
 * from prefs.json under persistentDataPath when inst is first read, and it is written back whole
 * only by ManualySave. Values go through Json.NET on each get and set, so any serializable type
 * can be stored. Initialize sets hasInit, re-reading the file first when asked.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 本地存档：每个键的值以JSON保存在内存中，ManualySave时写入persistentDataPath下的文件。
/// Initialize之前也可读写（首次访问时读入文件）
/// </summary>
public class PrefsManager
{
    private const string FILE_NAME = "prefs.json";

    private static PrefsManager _inst;
    public static PrefsManager inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new PrefsManager();
                _inst.Load();
            }
            return _inst;
        }
    }

    public bool hasInit { get; private set; }

    private Dictionary<string, string> values = new Dictionary<string, string>();

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
    }

    /// <summary>
    /// reload为true时丢弃内存中未保存的修改，重新读入文件
    /// </summary>
    public void Initialize(bool reload)
    {
        if (reload)
        {
            Load();
        }
        hasInit = true;
    }

    private void Load()
    {
        // A missing file, or one holding JSON null, gives an empty store; malformed JSON throws
        // out of Load.
        values = File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
            : new Dictionary<string, string>();
    }

    public void ManualySave()
    {
        File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
    }

    public static T GetValue<T>(string key, T defaultValue)
    {
        string json;
        if (!inst.values.TryGetValue(key, out json))
        {
            return defaultValue;
        }
        // The default applies only to an absent key; a value stored as another type is converted
        // by Json.NET or throws.
        return JsonConvert.DeserializeObject<T>(json);
    }

    public static void SetValue<T>(string key, T value)
    {
        inst.values[key] = JsonConvert.SerializeObject(value);
    }

    public bool GetBool(string key, bool defaultValue)
    {
        return GetValue(key, defaultValue);
    }

    public void SetBool(string key, bool value)
    {
        SetValue(key, value);
    }
}
