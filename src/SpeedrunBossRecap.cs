/*
 * Fills one boss row of a speedrun recap with time and hits, compared against the best speedrun
 * stored for the current difficulty. When a best record exists for the boss, signed differences
 * are shown in a colour that marks better or worse; otherwise the difference labels are blanked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedrunBossRecap : MonoBehaviour
{
	public Image _vignette;

	public Text _bossNumber;

	public Text _bossName;

	public Text _bossTime;

	public Text _timeDiff;

	public Text _bossHits;

	public Text _hitsDiff;

	public Color _positiveColor;

	public Color _negativeColor;

	public void SetBoss(int i, string boss, Statistics stat)
	{
		if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameData == null)
		{
			// Without current game data, the row removes itself.
			Object.Destroy(base.gameObject);
			return;
		}
		LevelDescription levelDescription = UnitySingleton<GlobalGameManager>.Instance._levels[boss];
		_vignette.sprite = levelDescription._vignettePractice;
		_bossName.text = UnitySingleton<LocalizationManager>.Instance.GetText(levelDescription.NAME_ID);
		// The zero-based index is shown one-based, so i 0 gives "#1".
		_bossNumber.text = "#" + (i + 1);
		float time = stat._time;
		_bossTime.text = Helper.TimeToString(time);
		int hits = stat._hits;
		_bossHits.text = hits.ToString();
		if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._bestSpeedrun.ContainsKey(UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._gameDifficulty))
		{
			GlobalSpeedrunData globalSpeedrunData = UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._bestSpeedrun[UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._gameDifficulty];
			if (globalSpeedrunData != null && globalSpeedrunData.data.ContainsKey(boss))
			{
				Statistics statistics;
				if ((statistics = globalSpeedrunData.data[boss]) != null)
				{
					float timeDelta = time - statistics._time;
					int hitsDelta = hits - statistics._hits;
					// Example: 65 s against a best of 70 gives delta -5 and shows "(- " plus the
					// formatted 5 s. A tie also shows "- ".
					_timeDiff.text = "(" + ((!(timeDelta > 0f)) ? "- " : "+ ") + Helper.TimeToString(Mathf.Abs(timeDelta)) + ")";
					// Example: 12 hits against a best of 10 show "(+ 2)" in _negativeColor; zero
					// or fewer show "- " in _positiveColor.
					_hitsDiff.text = "(" + ((hitsDelta <= 0) ? "- " : "+ ") + Mathf.Abs(hitsDelta) + ")";
					_timeDiff.color = ((!(timeDelta > 0f)) ? _positiveColor : _negativeColor);
					_hitsDiff.color = ((hitsDelta > 0) ? _negativeColor : _positiveColor);
					return;
				}
			}
		}
		// Reached when there is no best record for this difficulty or boss.
		_timeDiff.text = string.Empty;
		_hitsDiff.text = string.Empty;
	}
}
