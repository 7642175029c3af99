/// <summary>
/// Discrete water quality levels.
/// </summary>
public enum WaterQuality
{
	/// <summary>
	/// Explicit values keep the levels ordered from lowest to highest.
	/// </summary>
	Low = 0,
	Medium = 1,
	High = 2
}
