/// <summary>
/// Settings a boomerang property adds: turning direction, targeting, return to pawn and
/// circumference change speed.
/// </summary>
public class BoomerangPropertyInfo : ShootablePropertyInfo
{
    public bool clockwise;
    public bool targetPlayer;
    public bool goBackToPawn;
    public float circumferenceChangeSpeed;
}
