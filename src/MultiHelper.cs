/*
 * Returns the key itself as text with an empty font name. A null or empty key returns an empty
 * string.
 */
using UnityEngine;
public class MultiHelper : MonoBehaviour
{
	public static string GetString(string key, out string fontName)
	{
		fontName = string.Empty;
		if (string.IsNullOrEmpty(key))
		{
			return string.Empty;
		}

		return key;
	}

	public static string GetString(string key)
	{
		if (string.IsNullOrEmpty(key))
		{
			return string.Empty;
		}

		return key;
	}
}
