/*
 * Shows one rank badge or a new-record label by switching child objects. Each call first hides all
 * five badges and the label, then turns exactly one indicator on.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Steamworks;

public class RankIconManager : MonoBehaviour
{
	public GameObject _S;
	public GameObject _A;
	public GameObject _B;
	public GameObject _C;
	public GameObject _D;
	public GameObject _newRecordLabel;

	private GameRanking.Rank _rank;

	public void DisplayRank(GameRanking.Rank rank)
	{
		_rank = rank;

		_S.SetActive(false);
		_A.SetActive(false);
		_B.SetActive(false);
		_C.SetActive(false);
		_D.SetActive(false);

		_newRecordLabel.SetActive(false);

		switch(_rank)
		{
		case GameRanking.Rank.S:
			{
				_S.SetActive(true);
			}
			break;
		case GameRanking.Rank.A:
			{
				_A.SetActive(true);
			}
			break;
		case GameRanking.Rank.B:
			{
				_B.SetActive(true);
			}
			break;
		case GameRanking.Rank.C:
			{
				_C.SetActive(true);
			}
			break;
		case GameRanking.Rank.D:
			{
				_D.SetActive(true);
			}
			break;
		// Any rank outside S to D falls back to the D badge.
		default:
			_D.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Hides every badge so the label shows alone; the stored rank is left unchanged.
	/// </summary>
	public void DisplayNewRecord()
	{
		_S.SetActive(false);
		_A.SetActive(false);
		_B.SetActive(false);
		_C.SetActive(false);
		_D.SetActive(false);

		_newRecordLabel.SetActive(true);
	}
}
