/// <summary>
/// All the specific projectile behaviours available.
/// </summary>
public enum SPEType
{
	/// <summary>
	/// Values are implicit and start at 0 in declaration order, so inserting a member renumbers
	/// every member after it.
	/// </summary>
	AimProjectileProperty,
	ClusterProjectileProperty,
	RandomDirectionProjectileProperty,
	StealthProjectileProperty,
	TrailedProjectileProperty,
	TrailedLaserProperty,
	BoomerangProjectileProperty,
	CircularProjectileProperty,
	YoYoProjectileProperty,
	SpeedProjectileProperty,
	TelekinesisProjectileProperty,
	HighVelocityProjectileProperty,
	MagnetProjectileProperty,
    ShockwaveClusterProjectileProperty,
	/// <summary>
	/// The last member takes value 14.
	/// </summary>
	RandomStartDirectionProjectileProperty
}
