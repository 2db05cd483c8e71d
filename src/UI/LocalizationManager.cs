/*
 * Loads localized strings from text resources into static dictionaries and looks up text by
 * numeric id. Initialisation runs at most once, triggered either by Awake or lazily by the first
 * GetText call, so lookups work even before the component exists. The current language's strings
 * are tried first, then the default language's. Awake keeps the object alive across scene loads.
 */
using UnityEngine;

namespace UI {
    public class LocalizationManager : MonoSingleton<LocalizationManager> {
        public static readonly string ENGLISH = "English";

        public static readonly string CHINESE = "Chinese";

        private static readonly string DEFAULT = CHINESE;

        /// <summary>
        /// Strings for mCurrentLang, keyed by numeric id. Filled once by Init.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<int, string> mCurrentLangDictionary = new System.Collections.Generic.Dictionary<int, string>();

        /// <summary>
        /// Default-language strings used when the current set misses an id. Filled only when the
        /// current language differs from DEFAULT.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<int, string> mDefaultLangDictionary = new System.Collections.Generic.Dictionary<int, string>();

        /// <summary>
        /// Guards Init so the dictionaries are filled only once; a second LoadLanguage would throw
        /// on duplicate keys.
        /// </summary>
        private static bool mInited = false;

        private static string mCurrentLang = "";

        private void Awake() {
            Object.DontDestroyOnLoad(this);
            Init();
        }

        private static void Init() {
            if(mInited) {
                return;
            }
            mCurrentLang = GetSystemLanguage(CHINESE);
            LoadLanguage(mCurrentLang, mCurrentLangDictionary);
            if(!DEFAULT.Equals(mCurrentLang)) {
                LoadLanguage(DEFAULT, mDefaultLangDictionary);
            }
            mInited = true;
        }

        private static void LoadLanguage(string language, System.Collections.Generic.Dictionary<int, string> targetDictionary) {
            // Reads every text asset under Resources/Localization/<language>, so all files in that
            // folder share one id space.
            TextAsset[] textAssets = Resources.LoadAll<TextAsset>("Localization/" + language);
            for(int i = 0; i < textAssets.Length; i++) {
                string[] lines = textAssets[i].text.Split(new string[] { "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
                for(int j = 0; j < lines.Length; j++) {
                    // Splits at the first colon only, so a value may itself contain colons.
                    int colonIndex = lines[j].IndexOf(':');
                    if(colonIndex > 0) {
                        string[] keyAndValue = new string[] { lines[j].Substring(0, colonIndex), lines[j].Substring(colonIndex + 1) };
                        string key = keyAndValue[0];
                        // Example: the line "12: Play\nNow" gives key 12 and the value "Play", a
                        // real newline, then "Now", trimmed. Trim also strips a trailing '\r' left
                        // by CRLF files.
                        string value = keyAndValue[1].Replace("\\n", "\n");
                        // int.Parse throws on a non-numeric key, and Add throws when the same id
                        // appears twice across this language's files.
                        targetDictionary.Add(int.Parse(key), value.Trim());
                    } else {
                        Debug.LogError("incorrect string lang = " + language + ", line = " + lines[j]);
                    }
                }
            }
        }

        public static string GetSystemLanguage(string defaultLang) {
            if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.LinuxEditor) {
                return defaultLang;
            }
            return CHINESE;
        }

        public static string GetText(int instanceId, string defaultText) {
            Init();
            string text = defaultText ?? "";
            // TryGetValue sets text to null on a miss, so the defaultText placed in text above does
            // not survive a double miss.
            if(!mCurrentLangDictionary.TryGetValue(instanceId, out text)) {
                mDefaultLangDictionary.TryGetValue(instanceId, out text);
            }
            text = text ?? "";
            // A double miss or an empty translation such as "12:" both end here: the error is
            // logged and defaultText is returned.
            if(text == null || text.Length < 1) {
                Debug.LogError("Translation incorrect for instanceId = " + instanceId + ", defaultText = " + defaultText);
                text = defaultText;
            }
            return text;
        }

        /// <summary>
        /// An empty language is first set to DEFAULT. Any value other than CHINESE is reported as
        /// ENGLISH.
        /// </summary>
        public static string GetCurrentLanguage() {
            if(string.IsNullOrEmpty(mCurrentLang)) {
                mCurrentLang = DEFAULT;
            }
            if(CHINESE.Equals(mCurrentLang)) {
                return CHINESE;
            }
            return ENGLISH;
        }

        public static bool IsChinese() {
            return GetCurrentLanguage().Equals(CHINESE);
        }
    }
}
