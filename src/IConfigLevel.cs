/// <summary>
/// Contract for a level's configuration. Fill's generic constraint limits the model it fills to
/// IConfigLevel types.
/// </summary>
public interface IConfigLevel
{

    int uId { get; }

    /// <summary>
    /// 关卡所属世界Id
    /// </summary>
    int worldId { get; }

    bool isGuide { get; }

    void Fill<T>(int id, T model, bool isTemp) where T: IConfigLevel;
}
