/*
 * Fills one leaderboard row's four labels from a social-platform score, with the date in the
 * current culture's long date format.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class LeaderboardLine : MonoBehaviour
{
	[SerializeField]
	private Text _rank;

	[SerializeField]
	private Text _user;

	[SerializeField]
	private Text _score;

	[SerializeField]
	private Text _date;

	public void Init(IScore score)
	{
		_rank.text = score.rank.ToString();
		_user.text = score.userID;
		_score.text = score.value.ToString();
		_date.text = score.date.ToLongDateString();
	}
}
