using UnityEngine;

/// <summary>
/// 颜色工具
/// </summary>
public static class ColorUtil
{
    /// <summary>
    /// "RRGGBBAA"（不带#）转Color
    /// </summary>
    public static Color HexToColor(string hex)
    {
        Color color;
        ColorUtility.TryParseHtmlString("#" + hex, out color);
        return color;
    }
}
