using System;
using UnityEngine;

/// <summary>
/// 颜色工具
/// </summary>
public static class ColorUtil
{
    /// <summary>
    /// "RRGGBBAA"（或"RRGGBB"，不透明）转Color，不带#
    /// </summary>
    public static Color HexToColor(string hex)
    {
        byte r = Convert.ToByte(hex.Substring(0, 2), 16);
        byte g = Convert.ToByte(hex.Substring(2, 2), 16);
        byte b = Convert.ToByte(hex.Substring(4, 2), 16);
        byte a = hex.Length >= 8 ? Convert.ToByte(hex.Substring(6, 2), 16) : (byte)255;
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }
}
