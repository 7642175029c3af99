/// <summary>
/// Holds the one setting this shootable property adds: a rotation speed.
/// </summary>
public class AimProjectilePropertyInfo : ShootablePropertyInfo
{
    public float rotationSpeed;
}
