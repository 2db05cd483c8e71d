/*
 * Decompresses a zlib-packed plist XML text table and serves strings from it. The table's
 * top-level keys are upper-case language names, and each value is that language's dictionary of
 * texts. LoadText must run before any lookup, because it builds the PList and sets the static
 * isInited flag that getTexts checks. Each lookup resolves currentLang to an exact top-level key,
 * otherwise to the first key contained in it, otherwise to DefaultLang. A text key with no entry
 * comes back unchanged, and %name% placeholders are then substituted. PList turns the XML's
 * alternating key and value child nodes into nested dictionaries, lists and unescaped strings.
 */
using System.Collections.Generic;
using System;
using System.Security;
using System.Text;
using System.IO;
using System.Xml;
using UnityEngine;
using zlib;

public class LangProxy : MonoSingleton<LangProxy>
{
    /// <summary>
    /// Upper-case enum names such as "ENGLISH", so they compare directly with the table's top-level
    /// keys.
    /// </summary>
    public string DefaultLang = SystemLanguage.English.ToString().ToUpper();
    public string currentLang = SystemLanguage.English.ToString().ToUpper();
    private PList texts;
    public static bool isInited = false;
    public const string LANG_GAME_OVER_FAILED_TITLE = "时间到";
    public const string LANG_GAME_OVER_SUCCEED_TITLE = "通关成功";
    public const string LANG_GAME_NAME = "第{0}关";
    public const string NO_VIT = "体力不足!";

    public const string LANG_EXIT_AFFIRM_TITLE = "";
    public const string LANG_EXIT_AFFIRM_CONT = "确定退出游戏吗? 当前关卡的进度将失去。";
    public const string LANG_UPDATE_CONTENT = "正在更新...";
    public const string LANG_UPDATE_CONFIRM_TITLE = "提示";
    public const string LANG_UPDATE_CONFIRM_CONT = "需要更新资源才可以继续游戏，确定更新么?";

    public const string LANG_NETWORK_ERROR = "网络异常";
    public const int LANG_NETWORK_ERROR_ID = 88054;
    /// <summary>
    /// Returns the top-level keys of the loaded table, which lookups treat as language names.
    /// </summary>
    public List<string> getAllKey()
    {
        List<string> keys = new List<string>();
        foreach (KeyValuePair<string, object> kp in this.texts)
        {
            keys.Add(kp.Key);
        }
        return keys;
    }

    public bool IsChinese
    {
        get
        {
            return this.currentLang == SystemLanguage.ChineseSimplified.ToString().ToUpper() ||
                this.currentLang == SystemLanguage.ChineseTraditional.ToString().ToUpper()
                || this.currentLang == SystemLanguage.Chinese.ToString().ToUpper();
        }
    }

    /// <summary>
    /// Reads the device language and maps a plain CHINESE result to CHINESESIMPLIFIED so it can
    /// match that table entry exactly.
    /// </summary>
    public void Init(Action onComplete)
    {
        this.currentLang = Application.systemLanguage.ToString().ToUpper();
        if (this.currentLang.Equals(SystemLanguage.Chinese.ToString().ToUpper()))
        {
            this.currentLang = SystemLanguage.ChineseSimplified.ToString().ToUpper();
        }
        onComplete();
    }

    override protected void onAwake()
    {
        base.onAwake();
    }

    public void ChangeLanguage()
    {
        this.currentLang = Application.systemLanguage.ToString().ToUpper();
        if (this.currentLang.Equals(SystemLanguage.Chinese.ToString().ToUpper()))
        {
            this.currentLang = SystemLanguage.ChineseSimplified.ToString().ToUpper();
        }
    }
    public void LoadText(TextAsset asset)
    {
        // Cleared first so getTexts returns an empty list while the table is being rebuilt.
        isInited = false;
        MemoryStream ms = new MemoryStream(asset.bytes);
        MemoryStream outStream = new MemoryStream();//解压后内容存放Stream
        ZOutputStream zOut = new ZOutputStream(outStream);//利用ZLib封装outStream
        // 解压
        GameUtil.CopyStream(ms, zOut, -1);
        // The decompressed bytes are decoded as UTF-8 and parsed as plist XML.
        byte[] data = outStream.ToArray();
        string str = System.Text.Encoding.UTF8.GetString(data);
        this.texts = new PList(str);
        // When the exact language is absent, the first key that is a substring of it is taken; for
        // example, currentLang CHINESETRADITIONAL would settle on a key CHINESE.
        if (!this.texts.ContainsKey(currentLang))
        {
            foreach (KeyValuePair<string, object> kp in this.texts)
            {
                if (currentLang.Contains(kp.Key))
                {
                    this.currentLang = kp.Key;
                    break;
                }
            }
        }
        ms.Close();
        outStream.Close();
        zOut.Close();
        isInited = true;
    }

    /// <summary>
    /// 判断给定key是不是指向的语言包中的文本
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public bool IsLangKey(string key)
    {
        // Relies on getText returning the key unchanged when no entry exists, so an entry whose
        // text equals its own key also counts as not a key.
        return !getText(key).Equals(key);
    }

    private string handleReplace(Dictionary<string, string> replaces, ref string result)
    {
        if (replaces != null)
        {
            foreach (var kp in replaces)
            {
                // Every occurrence of %name% is replaced; with {"n":"5"}, "Level %n%" becomes
                // "Level 5".
                result = result.Replace(string.Format("%{0}%", kp.Key), kp.Value);
            }
        }
        return result;
    }

    public string getText(string key, params string[] replaceParams)
    {
        Dictionary<string, string> replaces = new Dictionary<string, string>();
        // Arguments must come in pairs of placeholder name and text key, and each key is
        // translated before substitution, so getText("k", "n", "lvl") puts the text of lvl into
        // %n%.
        for (int i = 0; i < replaceParams.Length; i += 2)
        {
            replaces.Add(replaceParams[i], getText(replaceParams[i + 1]));
        }
        return this.getText(key, replaces);
    }
    /// <summary>
    /// 获取key包含给定字符串的所有文本
    /// </summary>
    public List<string> getTexts(string key)
    {
        List<string> arrays = new List<string>();
        PList dict = null;
        // Unlike getText, this lookup checks isInited and yields an empty list until LoadText
        // finishes.
        if (!isInited)
        {
            return arrays;
        }
        if (texts.ContainsKey(currentLang))
        {
            dict = texts[currentLang] as PList;
        }
        else
        {
            foreach (KeyValuePair<string, object> kp in this.texts)
            {
                if (currentLang.Contains(kp.Key))
                {
                    this.currentLang = kp.Key;
                    dict = kp.Value as PList;
                    break;
                }
            }
        }
        // With no exact or substring match, the DefaultLang dictionary is used.
        if (dict == null)
            dict = texts[DefaultLang] as PList;
        foreach (KeyValuePair<string, object> kp in dict)
        {
            // Matches keys by substring on the trimmed argument, so "tip" collects the values of
            // tip1, tip2 and so on, in dictionary enumeration order.
            if (kp.Key.Contains(key.Trim()))
            {
                arrays.Add(kp.Value as string);
            }
        }
        return arrays;
    }
    
    public string getText(string key, Dictionary<string, string> replaces = null)
    {
        // Returns an empty string rather than the key when no table is loaded.
        if (key == null || texts == null)
            return "";
        PList dict = null;
        if (texts.ContainsKey(currentLang))
        {
            dict = texts[currentLang] as PList;
        }
        else
        {
            foreach (KeyValuePair<string, object> kp in this.texts)
            {
                if (currentLang.Contains(kp.Key))
                {
                    // The matched key is stored so later lookups hit the exact branch.
                    this.currentLang = kp.Key;
                    dict = kp.Value as PList;
                    break;
                }
            }
        }
        if (dict == null)
            dict = texts[DefaultLang] as PList;
        // A missing key is returned as its own text.
        string ret = key;
        if (dict.ContainsKey(key))
        {
            ret = dict[key] as string;
        }
        return handleReplace(replaces, ref ret);
    }

    public string GetValue(string key)
    {
        return key;
    }
}

public class PList : Dictionary<string, object>
{
    public PList()
        : base()
    {
    }

    public PList(string file)
    {
        Load(file);
    }

    public void Load(string file)
    {
        base.Clear();
        XmlParser xmlDoc = new XmlParser();
        if (xmlDoc != null && xmlDoc.Parse(file))
        {
            // Only the first dict element is read, and its children are expected to alternate key
            // and value.
            XmlNode xmlNode = xmlDoc.root.GetElementsByTagName("dict").Item(0);
            this.Parse(this, xmlNode.ChildNodes);
        }
    }

    private void Parse(PList dict, XmlNodeList elements)
    {
        for (int i = 0; i < elements.Count; i += 2)
        {
            XmlNode keyNode = elements.Item(i);
            XmlNode valNode = elements.Item(i + 1);
            // A repeated key overwrites the earlier value.
            dict[keyNode.InnerXml] = ParseValue(valNode);
        }
    }

    private List<object> ParseArray(XmlNodeList elements)
    {
        List<object> list = new List<object>();
        foreach (XmlNode element in elements)
        {
            object val = ParseValue(element);
            list.Add(val);
        }

        return list;
    }

    /// <summary>
    /// dict and array nodes recurse; any other element becomes its unescaped inner text as a
    /// string.
    /// </summary>
    private object ParseValue(XmlNode val)
    {
        string str = val.Name.ToString();
        switch (str)
        {
            case "dict":
                {
                    PList plist = new PList();
                    Parse(plist, val.ChildNodes);
                    return plist;
                }
            case "array":
                {
                    return ParseArray(val.ChildNodes);
                }
        }
        return praseXMLValue(val.InnerXml);
    }

    public static string praseXMLValue(string value)
    {
        // Entities are decoded by plain replacement in this order, so "&amp;lt;" first becomes
        // "&lt;" and then ends as "<".
        value = value.Replace("&#39;", "'");
        value = value.Replace("&amp;", "&");
        value = value.Replace("&quot;", "\"");
        value = value.Replace("&apos;", "'");
        value = value.Replace("&lt;", "<");
        value = value.Replace("&gt;", ">");
        // <R> is lowered first so both spellings become a newline.
        value = value.Replace("<R>", "<r>");
        value = value.Replace("<r>", "\n");
        // A single pass only, so four spaces become two, not one.
        value = value.Replace("  ", " ");
        return value;
    }

}
