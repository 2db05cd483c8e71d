//游戏类型
public enum GameType : int
{
    /// <summary>
    /// These values are explicit, so an int such as 0 or 1 still casts to GameType but matches no
    /// named member.
    /// </summary>
    UNKNOW = -1,
    QUICKSPOT = 2,
}
