/// <summary>
/// Value type carrying the world, level index and mode of a round, plus guide timing; SetGameInfo
/// changes only the first three and leaves the guide fields untouched.
/// </summary>
public struct GameInfo
{
    public enum MODE
    {
        Normal,
        Daily
    }

    public int worldId;
    public int levelIndex;
    public MODE mode;
    public bool isGuide;
    // 引导剩余时间进度 0->1
    public float guideCount;
    // 无输入引导剩余时间
    public float unInputIntervalGuideTime;

    public void SetGameInfo(int worldId, int levelIndex, MODE mode) {
        this.worldId = worldId;
        this.levelIndex = levelIndex;
        this.mode = mode;
    }
}
