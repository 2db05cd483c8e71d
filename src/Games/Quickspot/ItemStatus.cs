/*
 * Enumerates the four states a spot-the-difference point can take.
 */
namespace Games.Quickspot
{
    /// <summary>
    /// 找茬点的状态：未找到、已点中、引导点中、手势引导点中
    /// </summary>
    public enum ItemStatus
    {
        None,
        Click,
        GuideClick,
        HandGuideClick,
    }
}
