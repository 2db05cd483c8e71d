//UI
public enum VideoClickFrom : int
{
    /// <summary>
    /// The members have lower-case names, so ToString returns strings like level_complete as they
    /// are.
    /// </summary>
    none,
    gamepage,
    level_complete,
    daily_complete
}
