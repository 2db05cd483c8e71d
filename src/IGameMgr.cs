/// <summary>
/// Game manager contract for preloading, starting a level by world id and its index within that
/// world, reviving, and reading GameInfo.
/// </summary>
public interface IGameMgr
{

    void Preload();

    /// <summary>
    /// 进入指定的游戏，参数为要进入的地图编号，在世界中是第几关
    /// </summary>
    void PlayGame(int worldId, int levelIndex, GameInfo.MODE mode);

    void ResurgenceGame();

    /// <summary>
    /// 获取当前游戏相关信息
    /// </summary>
    GameInfo GetGameInfo();
}
