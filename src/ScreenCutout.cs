/*
 * Reports whether the screen needs cutout adjustment and supplies the fixed top and bottom heights
 * used by the layout helpers.
 */
using System;
using UnityEngine;

public class ScreenCutout
{
    /// <summary>
    /// 安全区不全屏返回true,否则返回false
    /// </summary>
    public static bool IsCutoutScreen()
    {
        // Three exact pixel sizes count as cutout screens before the safe-area check.
        if (Screen.width == 1125 && Screen.height == 2436) return true; //11   10X
        if (Screen.width == 828 && Screen.height == 1792) return true; //11
        if (Screen.width == 1242 && Screen.height == 2688) return true; //Xs Max  (11 Pro Max)
        //为啥用高度减安全区高度：手机横屏的时候会在左侧和右侧挖出来一块，直接使用安全区会宽度也会导致缩小而实际在手机上是没有缩小的。所以用高度过滤
        return Math.Abs(Screen.height - Screen.safeArea.height) > 0;
    }

    public static float GetTopHeight()
    {
        return 90;
    }

    public static float GetBottomHeight()
    {
        return 102;
    }
}
