/*
 * Compares two DateTimes by calendar date only, ignoring time of day.
 */
using System;

/// <summary>
/// 时间工具
/// </summary>
public static class TimeTool
{
    public static bool IsSameDay(DateTime a, DateTime b)
    {
        return a.Date == b.Date;
    }
}
