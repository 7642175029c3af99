/// <summary>
/// Settings a cluster property adds: relative rotation, an AkEventReference and initial facing.
/// </summary>
public class ClusterPropertyInfo : ShootablePropertyInfo
{
    public bool relativeRotation;
    public AkEventReference akEventReference;
    public bool faceMCAtStart;
}
