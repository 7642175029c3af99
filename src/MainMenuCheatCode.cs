/*
 * Watches controller presses on the main menu and calls ActivateCheat when a subclass's button
 * sequence is entered in order. Subclasses supply the sequence and can turn detection off through
 * IsEnabled, which is checked once in Start.
 */
using System.Collections.ObjectModel;
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class MainMenuCheatCode : MonoBehaviour
{
	private InputControlType[] cheat;

	/// <summary>
	/// Position of the next expected button; it resets on disable, after a wrong press and after a
	/// full match.
	/// </summary>
	private int currentCheatIndex;

	public abstract InputControlType[] GetCheatCode();

	public abstract void ActivateCheat();

	private void Start()
	{
		if (IsEnabled())
		{
			cheat = GetCheatCode();
		}
		else
		{
			base.enabled = false;
		}
	}

	public virtual bool IsEnabled()
	{
		return true;
	}

	private void OnDisable()
	{
		currentCheatIndex = 0;
	}

	private void Update()
	{
		if (EventSystem.current != null && EventSystem.current.currentInputModule as InControlInputModule != null && !UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen())
		{
			ReadOnlyCollection<InputControl> controls = InputManager.ActiveDevice.Controls;
			for (int i = 0; i < controls.Count; i++)
			{
				if (controls[i] == null || !InputManager.ActiveDevice.HasControl(controls[i].Target) || !controls[i].WasPressed)
				{
					continue;
				}
				InputControlType target = controls[i].Target;
				// Touchpad axis presses are ignored, so they neither advance nor reset the
				// sequence. A wrong press resets to 0 without being tested as the first button of
				// the sequence.
				if (target != InputControlType.TouchPadXAxis && target != InputControlType.TouchPadYAxis)
				{
					if (cheat[currentCheatIndex] == target)
					{
						currentCheatIndex++;
						if (currentCheatIndex == cheat.Length)
						{
							currentCheatIndex = 0;
							ActivateCheat();
						}
					}
					else
					{
						currentCheatIndex = 0;
					}
				}
			}
		}
	}
}
