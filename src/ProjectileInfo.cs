/// <summary>
/// Settings for a projectile shot: speed, scale, model choice, heal projectile options and
/// overlap-time options.
/// </summary>
public class ProjectileInfo : ShootableInfo
{
    public float speed;
    public float scale = 1f;
    public bool precalculated;
    public bool faceMCAtStart;
    public bool useBossProjectileModel;
    public int projectileModelHashIndex;
    public HealProjectileOption[] healProjectileOptions;
    public bool useOverlapTimeMethod;
    public bool overlapTimeFirstBatch;
    public float overlapTimeAngle;
}
