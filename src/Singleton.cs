/*
 * Creates T on first access through Activator, with non-public constructors allowed, so subclasses
 * may keep theirs private; all three accessors return it.
 */
using System;

/// <summary>
/// 普通单例：首次访问时创建（也可用Create提前创建），允许私有构造函数
/// </summary>
public class Singleton<T> where T : class
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)Activator.CreateInstance(typeof(T), true);
            }
            return instance;
        }
    }

    public static T GetInstance()
    {
        return Instance;
    }

    public static T GetSingleton()
    {
        return Instance;
    }

    public static T Create()
    {
        return Instance;
    }
}
