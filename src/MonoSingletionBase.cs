/*
 * Resolves one shared T, reusing the cached one, else the first T in loaded scenes, else a new
 * persistent object named after T.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour单例基类：优先使用场景中已有的对象，没有时自行创建并跨场景保留
/// </summary>
public class MonoSingletionBase<T> : MonoBehaviour where T : MonoSingletionBase<T>
{
    protected static T instance;

    public static T Instance
    {
        get
        {
            // Destroyed Unity objects also test false, so they are looked up again.
            if (!instance)
            {
                instance = FindObjectOfType<T>();
                if (!instance)
                {
                    GameObject manager = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(manager);
                    instance = manager.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
