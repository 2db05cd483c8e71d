/*
 * Fills a UI Text with the string for its text id, taken from LangProxy with the replaces map
 * applied. The text is set again whenever a CHANGE_LANGUAGE message arrives. The listener is added
 * in Awake and removed in OnDestroy, so a destroyed label gets no more updates.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;

namespace UI
{
    /// <summary>
    /// Requiring Text ensures the Label getter always finds a component to write to.
    /// </summary>
    [RequireComponent(typeof(UnityEngine.UI.Text))]
    public class LocalizedText : MonoBehaviour
    {
         /// <summary>用于替换文本中的slot</summary>
        public Dictionary<string, string> replaces = new Dictionary<string, string>();

        [SerializeField]
        private string _textID;
        public string TextID
        {
            get
            {
                return _textID;
            }
            set
            {
                // Null or empty values are ignored, so both the old id and the old text stay.
                if (string.IsNullOrEmpty(value))
                    return;
                _textID = value;
                SetupTextID(_textID);
            }
        }

        private UnityEngine.UI.Text _label;
        public UnityEngine.UI.Text Label
        {
            get
            {
                // Looked up once on first use and cached after that.
                if (_label == null)
                {
                    _label = GetComponent<UnityEngine.UI.Text>();
                }
                return _label;
            }
        }

        public void Awake()
        {
            // With no id set in the inspector, the text is left unchanged at wake, but the
            // language listener is still added.
            if (!string.IsNullOrEmpty(_textID))
            {
                SetupTextID(_textID);
            }

            Message.AddListener(MsgType.CHANGE_LANGUAGE, OnChangeLanguage);
        }

        private void OnDestroy()
        {
            Message.RemoveListener(MsgType.CHANGE_LANGUAGE, OnChangeLanguage);
        }

        private void OnChangeLanguage(object obj)
        {
            Refresh();
        }

        public void Refresh()
        {
            SetupTextID(_textID);
        }

        public void SetupTextID(string textID)
        {
            Label.text = LangProxy.Instance.getText(textID, replaces);
        }
    }
}
