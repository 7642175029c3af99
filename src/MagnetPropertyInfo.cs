/// <summary>
/// Settings a magnet property adds: its duration and the magnetMC flag.
/// </summary>
public class MagnetPropertyInfo : ShootablePropertyInfo
{
    public float duration;
    public bool magnetMC;
}
