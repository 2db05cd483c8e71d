/*
 * Lazily creates one GameObject per type T, named after T, holding a T component, and returns that
 * component on every later call.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour单例
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviourSingleton<T> {
    #region 属性
    private static T instance;
    #endregion

    #region 公有方法
    public static T GetSingleton() {
        // Uses Unity's overloaded check, so a destroyed instance is also replaced by a new one.
        if (!instance) {
            GameObject manager = new GameObject(typeof(T).Name);
            if (!manager) {
                throw new System.NullReferenceException();
            }
            instance = manager.AddComponent<T>();
            // The object survives scene loads only while playing.
            if (Application.isPlaying) {
                DontDestroyOnLoad(manager);
            }
        }
        return instance;
    }
    #endregion
}
