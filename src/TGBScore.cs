using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Common score class to ease handling of scores.
/// </summary>
public interface TGBScore : IScore
{
	/// <summary>
	/// Returns the raw data used to create this score.
	/// </summary>
	ScoreData data { get; }
}
