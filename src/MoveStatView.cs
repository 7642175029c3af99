/*
 * Shows one move's usage statistics in a row. Each write-only property stores its value and
 * redraws the whole row, so the name, tint and stats can be assigned in any order.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveStatView : MonoBehaviour
{
	[SerializeField]
	private Image _image;

	[SerializeField]
	private Text _moveName;

	[SerializeField]
	private Text _damageValue;

	[SerializeField]
	private Text _realHitValue;

	[SerializeField]
	private Text _parryValue;

	[SerializeField]
	private Text _totalHit;

	[SerializeField]
	private Text _used;

	private MPStatistics _statistics;

	private string _move;

	private bool _even;

	public MPStatistics Statistics
	{
		set
		{
			_statistics = value;
			Refresh();
		}
	}

	public string Move
	{
		set
		{
			_move = value;
			Refresh();
		}
	}

	public bool Even
	{
		set
		{
			_even = value;
			Refresh();
		}
	}

	private void Refresh()
	{
		_moveName.text = _move;
		// Until Statistics is set, only the name and tint update and the stat labels keep their
		// previous text.
		if (_statistics != null)
		{
			_damageValue.text = _statistics.damages.ToString();
			_realHitValue.text = _statistics.realHit.ToString();
			_parryValue.text = _statistics.parry.ToString();
			// Total hits is derived rather than stored; for example, realHit 3 and parry 2 display
			// 5.
			_totalHit.text = (_statistics.realHit + _statistics.parry).ToString();
			_used.text = _statistics.used.ToString();
		}
		_image.color = ((!_even) ? new Color(0.45f, 0.45f, 0.45f, 0.2f) : new Color(0.75f, 0.75f, 0.75f, 0.2f));
	}
}
