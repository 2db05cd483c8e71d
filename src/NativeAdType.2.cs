/// <summary>
/// Native ad placements backed by int: None is 0, Banner is 1 and LevelComplete is 2.
/// </summary>
public enum NativeAdType : int
{
    None,//none
    Banner,//横幅
    LevelComplete//关卡完成
}
