/*
 * Publishes the most recently awoken T as Instance and clears it when that object is destroyed.
 */
using UnityEngine;

/// <summary>
/// 只存在于一个场景中的MonoBehaviour单例，场景卸载后Instance为空
/// </summary>
public class SingleSceneMonoSingleton<T> : MonoBehaviour where T : SingleSceneMonoSingleton<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = (T)this;
    }

    protected virtual void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
