/*
 * Implements INotification by logging each registration; ClearAll goes through Unregister, and the
 * finalizer through Dispose(false), all of which are empty.
 */
using System;
using UnityEngine;

public class AndroidNotification : INotification, IDisposable
{
    public void Register(int id, string name, string title, string content, DateTime triggerTime, bool repeat)
    {
        // The repeat flag is not logged, and triggerTime is written using DateTime's default
        // string form.
        Debug.Log("AndroidNotification:id:" + id + ",name:" + name + ",title:" + title + ",content:" + content + ",time:" + triggerTime);
    }

    public void Unregister(int id)
    {
    }

    public void ClearAll()
    {
        // Unregister ignores its argument, so passing 0 clears nothing.
        Unregister(0);
    }

    public void Dispose()
    {
    }

    protected virtual void Dispose(bool disposing)
    {
    }

    public int GetClickNoticationType()
    {
        return 0;
    }

    public void ClearClickNoticationType()
    {
    }

    ~AndroidNotification()
    {
        // Public Dispose neither calls Dispose(true) nor suppresses finalization, so this
        // finalizer runs for every instance.
        this.Dispose(false);
    }
}
