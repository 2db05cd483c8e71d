/*
 * Loads a language file from Resources as a flat map from keys to text. Setting Language loads
 * that file again and replaces the whole map. The constructor is private and selects Chinese.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;
using Newtonsoft.Json;

namespace UI
{
    public class Localization
    {
        public const string CHINESE = "Localization/Chinese";
        public const string ENGLISH = "Localization/English";

        private string _language;
        public string Language
        {
            get { return _language; }
            set
            {
                _language = value;
                var textAsset = Resources.Load<TextAsset>(_language);
                _languageNode = JsonConvert.DeserializeObject<Dictionary<string, string>>(textAsset.text);
            }
        }

        /// <summary>key 对应的一些文本替换</summary>
        private Dictionary<string, string> _languageNode;

        private Localization()
        {
            Language = CHINESE;
        }

        /// <summary>
        /// if the key is not exist, throw exception!
        /// caller need to handle it
        /// 它不能很好的处理slot
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetText(string id)
        {
            // A missing key throws KeyNotFoundException from the dictionary indexer.
            return _languageNode[id];
        }
    }
}
