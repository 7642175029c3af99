/// <summary>
/// The range of rankings that we want to query in a leaderboard.
/// </summary>
public enum RankRange
{
	/// <summary>
	/// TOP is 0, so it is the default of an unset field.
	/// </summary>
	TOP,	// those on top of the leaderboard
	ME		// those near me on the leaderboard
}
