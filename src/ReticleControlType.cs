/// <summary>
/// Two reticle control modes: Screen is 0 and Radial is 1.
/// </summary>
public enum ReticleControlType
{
	Screen,
	Radial
}
