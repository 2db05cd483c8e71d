/*
 * Typed wrapper around Unity PlayerPrefs that also names the keys the game saves under. SetValue
 * picks a storage form from the runtime type of the value: strings and longs as strings, floats
 * and ints natively, bools as 1 or 0, and other types as Json.NET text. GetValue picks by the
 * requested type T and reads the matching form back, so a value has to be read with the type it
 * was written as. The overload with a default returns that default only for a key that was never
 * saved.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

public sealed class HPrefs
{
    /// <summary>
    /// Each string is the PlayerPrefs key itself, so changing one leaves data saved under the old
    /// string unread.
    /// </summary>
    public const string KEY_GAMEDATA = "PUZZLEBOX_GAMEDATA";
    public const string KEY_GAME_PLAYTIME = "PUZZLEBOX_GAMEDATA_PLAYTIME";
    public const string KEY_RATE_US = "PUZZLEBOX_RATE_US";
    public const string KEY_IS_RECHARGE_USER = "PUZZLEBOX_IS_RECHARGE_USER";
    public const string KEY_IS_COINTIP_USER = "PUZZLEBOX_IS_COINTIP_USER";
    public const string KEY_LAST_GOT_TIMEREWARD = "PUZZLEBOX_LAST_GOT_TIMEREWARD";
    public const string KEY_SOUND_EFFECT = "PUZZLEBOX_SOUND_EFFECT";
    public const string KEY_NO_AD_BOUGHT = "PUZZLEBOX_NO_AD_BOUGHT";
    public const string KEY_VIDEO_AD_DAY = "PUZZLEBOX_VIDEO_AD_DAY";
    public const string KEY_VIDEO_AD_COUNT = "PUZZLEBOX_VIDEO_AD_COUNT";
    public const string KEY_VIDEO_AD_WATCH_COUNT = "PUZZLEBOX_VIDEO_AD_WATCH_COUNT";
    public const string KEY_NUMBER_GUIDE_LEVEL = "PUZZLEBOX_NUMBER_GUIDE_LEVEL";
    public const string KEY_TASK_DATA = "PUZZLEBOX_TASK_DATA";
    public const string KEY_TASK_LEVELUP_STAR = "KEY_TASK_LEVELUP_STAR";
    public const string KEY_TASK_LEVELCOMPLETE_STAR = "KEY_TASK_LEVELCOMPLETE_STAR";
    public const string KEY_MISSION_CLICKED = "KEY_MISSION_CLICKED";
    public const string KEY_HONOR_CLICKED = "KEY_HONOR_CLICKED";
    public const string KEY_NOTIFICATION_SWITCH = "PUZZLEBOX_NOTIFICATION_SWITCH";
    public const string KEY_LAST_DISCOUNTVIEW_SHOWTIME = "PUZZLEBOX_LAST_DISCOUNTVIEW_SHOWTIME";
    public const string KEY_LAST_PROMOTION_SHOWTIME = "PUZZLEBOX_LAST_PROMOTION_SHOWTIME";
    public const string KEY_TODAY_ONLINETIME = "PUZZLEBOX_TODAY_ONLINETIME";
    public const string KEY_TODAY_ONLINEMOMENT = "PUZZLEBOX_TODAY_ONLINEMOMENT";
    public const string KEY_DOTLINE_GUIDE_LEVEL_MODE = "KEY_DOTLINE_GUIDE_LEVEL_MODE";
    public const string KEY_DOTLINE_GUIDE_LEVEL_DONE= "KEY_DOTLINE_GUIDE_LEVEL_DONE";
    public const string KEY_PLAYER_ACTIVEDATA = "PUZZLEBOX_PLAYER_ACTIVEDATA";
    public const string KEY_BLENDOKU_GUIDE_RECORD = "KEY_BLENDOKU_GUIDE_RECORD";
    public const string KEY_NEW_GAME_SHOWN = "PUZZLEBOX_NEW_GAME_SHOWN";
    public const string KEY_GAME_LOCK_DATA = "KEY_GAME_LOCK_DATA";
    public const string KEY_GAME_TEMP_UNLOCK_GAME_DATA = "KEY_GAME_TEMP_UNLOCK_GAME_DATA";
    public const string KEY_GAME_TEMP_UNLOCK_SECTION_DATA = "KEY_GAME_TEMP_UNLOCK_SECTION_DATA";
    public const string KEY_BLENDOKU_HINT_SHOW_TIMES = "KEY_BLENDOKU_HINT_SHOW_TIMES";
    public const string KEY_DELAY_DIALOG_DISPLAY = "KEY_DELAY_DIALOG_DISPLAY";
    public const string KEY_NEED_RED_DOT = "KEY_NEED_RED_DOT";
    public const string KEY_PAUSE_SECTION = "KEY_PAUSE_SECTION";
    public const string KEY_PAUSE_ASK_FRIEND = "KEY_PAUSE_ASK_FRIEND";
    public const string KEY_LAST_PLAY_SECTION = "KEY_LAST_PLAY_SECTION";
    public const string KEY_LAST_PLAY_LEVEL = "KEY_LAST_PLAY_LEVEL";
    public const string KEY_NIGHT_MODE = "KEY_NIGHT_MODE";




    public static void SetValue<T>(string key, T value)
    {
        // A null value has no type and ends in the else branch below, which logs it.
        var type = value?.GetType();
        // Dispatch uses the runtime type, not T, so SetValue<object>(key, 5) still stores an int.
        if (type == typeof(string))
        {
            PlayerPrefs.SetString(key, value.ToString());
        }
        else if (type == typeof(float))
        {
            PlayerPrefs.SetFloat(key, Convert.ToSingle(value));
        }
        else if (type == typeof(int))
        {
            PlayerPrefs.SetInt(key, Convert.ToInt32(value));
        }
        else if (type == typeof(long))
        {
            // A long is stored as a string, as a float would lose precision above 2^24.
            PlayerPrefs.SetString(key, value.ToString());
        }
        else if (type == typeof(bool))
        {
            // True is written as 1 and false as 0.
            PlayerPrefs.SetInt(key, Convert.ToInt32(value) > 0 ? 1 : 0);
        }
        else if (type != null)
        {
            // Other non-null types, such as lists or data classes, are stored as their JSON text
            // and read back through the last branch of GetValue.
            PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
        }
        else
        {
            LogUtil.LogError("key:" + key + " type:" + typeof(T));
        }
    }

    public static T GetValue<T>(string key)
    {
        var type = typeof(T);
        if (type == typeof(string))
        {
            // A missing key reads as an empty string.
            return (T)Convert.ChangeType(PlayerPrefs.GetString(key, string.Empty), type);
        }
        else if (type == typeof(float))
        {
            return (T)Convert.ChangeType(PlayerPrefs.GetFloat(key, 0), type);
        }
        else if (type == typeof(int))
        {
            // A missing key reads as 0.
            return (T)Convert.ChangeType(PlayerPrefs.GetInt(key), type);
        }
        else if (type == typeof(bool))
        {
            // Only a stored value above 0 reads as true; a missing key gives false.
            return (T)Convert.ChangeType(PlayerPrefs.GetInt(key) > 0, type);
        }
        else if (type == typeof(long))
        {
            // Reads the string that SetValue wrote for a long.
            return (T)Convert.ChangeType(PlayerPrefs.GetString(key, "0"), type);
        }
        else if (type != null)
        {
            // An unsaved key, or one saved as empty text, gives default(T), which is null for
            // reference types, instead of passing an empty string to the JSON parser.
            if (PlayerPrefs.GetString(key, string.Empty) == string.Empty)
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key, string.Empty));
        }
        return default(T);
    }

    public static T GetValue<T>(string key,T defaultValue)
    {
        // HasKey is checked rather than comparing the read value with zero, so a saved 0, false or
        // empty string is returned as saved and not replaced by defaultValue.
        if(!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }
        return GetValue<T>(key);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
}
