/*
 * Replaces a Text component's content with the localized string for StringId in Awake, and again
 * on every CHANGE_LANGUAGE message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace UI {
    [RequireComponent(typeof(Text))]
    public class LocalizedLabel : MonoBehaviour {
        /// <summary>
        /// These attributes keep values serialized under the older field names.
        /// </summary>
        [FormerlySerializedAs("mStringId")]
        [FormerlySerializedAs("_textID")]
        [SerializeField]
        private int StringId;

        public Dictionary<string, string> replaces = new Dictionary<string, string>();

        public void Awake() {
            if(StringId > 0) {
                UpdateText(StringId);
            }
            Message.AddListener(MsgType.CHANGE_LANGUAGE, OnChangeLanguage);
        }

        private void OnDestroy() {
            Message.RemoveListener(MsgType.CHANGE_LANGUAGE, OnChangeLanguage);
        }

        private void OnChangeLanguage(object obj) {
            Refresh();
        }

        private void Refresh() {
            // Unlike Awake, this refresh skips the StringId > 0 check.
            UpdateText(StringId);
        }

        private void UpdateText(int id) {
            Text uiText = gameObject.GetComponent<Text>();
            string defaultText = uiText.text;
            // The text currently shown acts as the fallback, so after the first update the
            // fallback is the earlier translation.
            uiText.text = LocalizationManager.GetText(id, (defaultText ?? ""));
        }
    }
}
