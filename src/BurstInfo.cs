/// <summary>
/// Data for a burst shot: its angle span and a radius ratio.
/// </summary>
public class BurstInfo : SpecialShootInfo
{
    public float startAngle;
    public float endAngle;
    public float ccmRadiusRatio;
}
