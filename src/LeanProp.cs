/// <summary>
/// Properties a tween can animate, backed by int from position at 0 to color at 9.
/// </summary>
public enum LeanProp : int
{
    position,
    localPosition,
    x,
    y,
    z,
    localX,
    localY,
    localZ,
    scale,
    color
}
