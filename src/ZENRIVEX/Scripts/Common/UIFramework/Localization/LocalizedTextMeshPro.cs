/*
 * Each time the component is enabled, replaces the TextMeshPro text with the localized string for
 * instanceId, using the current text as a placeholder. When Chinese is active it also switches to
 * a Chinese font. That font is loaded once and kept in a static field shared by all instances.
 */
using UnityEngine;
using TMPro;
using ZENRIVEX.Scripts.Common.UIFramework.Localization;
using UI;

namespace ZENRIVEX.Scripts.Common.UIFramework.Localization
{
	public class LocalizedTextMeshPro : MonoBehaviour
	{
		private static TMP_FontAsset _defaultFontAsset; 
		public int instanceId;

		private void OnEnable()
		{
			var textMeshPro = GetComponent<TextMeshProUGUI>();
			textMeshPro.text = GetString(instanceId, textMeshPro.text ?? "");

			// The id check runs after the lookup, so a bad id is still looked up first and only
			// then logged.
			if (instanceId <= 0) 
				Debug.LogError("LocalizedTextMeshPro:: target = " + this.gameObject + ", has incorrect instance id = " + instanceId);

			UpdateFontAssetIfNeeded(textMeshPro);
			textMeshPro.UpdateFontAsset();
		}

		private void OnDisable()
		{
		}

		public static string GetString(int id, string placeHolder)
		{
			return LocalizationManager.GetText(id, placeHolder);
		}

		public static void UpdateFontAssetIfNeeded(TextMeshProUGUI tmp)
		{
			// For other languages the font is left as it is; a Chinese font set earlier is not
			// swapped back.
			if (LocalizationManager.IsChinese())
			{
				if(_defaultFontAsset == null)
					_defaultFontAsset = Resources.Load<TMP_FontAsset>("font_cn_SDF");
				tmp.font = _defaultFontAsset;
			}
		}
	}
}
