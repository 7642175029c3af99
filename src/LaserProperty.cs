/// <summary>
/// Base for laser properties. Init stores the shootable as a Laser, which is null for any other
/// type.
/// </summary>
public abstract class LaserProperty : ShootableProperty
{
    public Laser laserOwner;

    public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
    {
        base.Init(info, shootable, speType);
        laserOwner = shootable as Laser;
    }
}
