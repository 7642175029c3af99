/// <summary>
/// Ranking types
/// </summary>
public enum RankType
{
	/// <summary>
	/// HITS is 0, so it is the default of an unset field.
	/// </summary>
	HITS,	// sort my most kill
	TIMES	// sort by less time
}
