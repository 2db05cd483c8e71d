/*
 * Adds registration in Awake: the first T to awake becomes the instance and survives scene loads,
 * later duplicates destroy their GameObject, and onAwake runs only for the kept one.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour单例：Awake时登记实例并跨场景保留，重复的实例会被销毁
/// </summary>
public class MonoSingleton<T> : MonoSingletionBase<T> where T : MonoSingleton<T>
{
    public static T GetInstance()
    {
        return Instance;
    }

    public static T GetSingleton()
    {
        return Instance;
    }

    protected void Awake()
    {
        if (instance && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = (T)this;
        DontDestroyOnLoad(gameObject);
        onAwake();
    }

    protected virtual void onAwake()
    {
    }

    public virtual void Initialize()
    {
    }

    protected void LogError(string msg)
    {
        LogUtil.LogError(typeof(T).Name + ": " + msg);
    }
}
