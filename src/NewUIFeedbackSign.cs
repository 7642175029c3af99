/*
 * Shows a "new" sign for a UI feedback key. After the global game manager is ready, it binds
 * either the current save slot's feedback data or the global feedback data. The sign shows when
 * the key is new or when a feedback starting with the key is added. Clicking the attached Button
 * removes the key and re-evaluates the sign.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewUIFeedbackSign : MonoBehaviour
{
	[SerializeField]
	private GameObject _sign;

	[SerializeField]
	private string _feedback;

	private Button _button;

	public bool _currentSave;

	private UIFeedbackData _uiFeedbacks;

	private void Awake()
	{
		_button = GetComponent<Button>();
		if (_button != null)
		{
			_button.onClick.AddListener(OnClicked);
		}
		UnitySingleton<GlobalGameManager>.Instance.GlobalGameManagerReady(OnGlobalGameManagerReady);
	}

	private void OnGlobalGameManagerReady()
	{
		// With _currentSave set but no current slot, _uiFeedbacks stays null, so the sign stays
		// hidden and clicks do nothing.
		if (_currentSave)
		{
			if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameSlot != null)
			{
				_uiFeedbacks = UnitySingleton<GlobalGameManager>.Instance.CurrentGameSlot._gameData._uiFeedbacks;
			}
		}
		else
		{
			_uiFeedbacks = UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.uiFeedbacks;
		}
		CheckFeedback();
		if (_uiFeedbacks != null)
		{
			_uiFeedbacks.OnNewUIFeedback += OnNewUIFeedback;
		}
	}

	private void OnDestroy()
	{
		if (_uiFeedbacks != null)
		{
			_uiFeedbacks.OnNewUIFeedback -= OnNewUIFeedback;
		}
		if (_button != null)
		{
			_button.onClick.RemoveListener(OnClicked);
		}
	}

	private void CheckFeedback()
	{
		if (_uiFeedbacks != null && _uiFeedbacks.IsNewFeedback(_feedback))
		{
			_sign.SetActive(true);
		}
		else
		{
			_sign.SetActive(false);
		}
	}

	private void OnNewUIFeedback(string feedback)
	{
		// This is a prefix match, so a key "X_Y" lights the sign for _feedback "X". The handler
		// only shows the sign; CheckFeedback is what can hide it.
		if (feedback.StartsWith(_feedback))
		{
			_sign.SetActive(true);
		}
	}

	public void OnClicked()
	{
		if (_uiFeedbacks != null)
		{
			_uiFeedbacks.RemoveUIFeedback(_feedback);
			CheckFeedback();
		}
	}
}
