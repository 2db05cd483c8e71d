/// <summary>
/// 简单单例：T需要公有无参构造函数
/// </summary>
public class SimpleSingleton<T> where T : class, new()
{
    private static T instance;

    public static T GetSingleton()
    {
        // Made with T's parameterless constructor on the first call, then reused.
        if (instance == null)
        {
            instance = new T();
        }
        return instance;
    }
}
