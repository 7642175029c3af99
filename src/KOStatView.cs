/*
 * Shows one row of knockout stats. Each write-only property stores its value and then redraws all
 * three labels and the row tint, so the properties can be set in any order.
 */
using UnityEngine;
using UnityEngine.UI;

public class KOStatView : MonoBehaviour
{
	[SerializeField]
	private Image _image;

	[SerializeField]
	private Text _phaseValue;

	[SerializeField]
	private Text _modeValue;

	[SerializeField]
	private Text _koValue;

	private int _phase;

	private bool _isCCM;

	private int _ko;

	private bool _even;

	public int Phase
	{
		set
		{
			_phase = value;
			Refresh();
		}
	}

	public bool IsCCM
	{
		set
		{
			_isCCM = value;
			Refresh();
		}
	}

	public int Ko
	{
		set
		{
			_ko = value;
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
		_phaseValue.text = _phase.ToString();
		_modeValue.text = ((!_isCCM) ? "Arena" : "CCM");
		_koValue.text = _ko.ToString();
		// Alternating rows: Even gets the lighter grey (0.75) and odd rows the darker (0.45), both
		// at 0.2 alpha.
		_image.color = ((!_even) ? new Color(0.45f, 0.45f, 0.45f, 0.2f) : new Color(0.75f, 0.75f, 0.75f, 0.2f));
	}
}
