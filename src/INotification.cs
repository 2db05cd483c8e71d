/*
 * Schedules notifications by int id and trigger time, cancels them, and reports, then clears, the
 * notification type that was clicked at launch.
 */
using System;
using UnityEngine;


public interface INotification : IDisposable
{
    void Register(int id, string name, string title, string content, DateTime triggerTime, bool repeat);

    void Unregister(int id);

    void ClearAll();

    /// <summary>
    /// 获取在启动时对应的点击推送的类型
    /// </summary>
    int GetClickNoticationType();

    void ClearClickNoticationType();
}
