/*
 * Drives a slider with the arena player pawn's credits, refreshing whenever the credits-changed
 * event fires while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class PlayerCreditGauge : MonoBehaviour
{
	private PlayerPawn _player;

	private Slider _slider;

	private void OnEnable()
	{
		_player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
		_slider = GetComponent<Slider>();
		GameEventManager.OnPlayerCreditsChanged += OnCreditChanged;
	}

	private void OnDisable()
	{
		GameEventManager.OnPlayerCreditsChanged -= OnCreditChanged;
	}

	private void OnCreditChanged(int oldCredits, int credits)
	{
		if (_slider != null)
		{
			// The event arguments are ignored; the value is read from the pawn fetched in
			// OnEnable.
			_slider.value = (float)_player.CurrentCredits;
		}
	}
}
