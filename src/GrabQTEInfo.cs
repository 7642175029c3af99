/*
 * Counts QTE inputs toward a threshold taken from GrabQTEProperties, with CheckQTESuccess meant to
 * be polled each frame. With mouse or keyboard, a key press counts at most once per minimum
 * interval; with a gamepad, each stick moving out of its center zone counts. Changes to the active
 * state raise GrabQTEActivate.
 */
using UnityEngine;

public class GrabQTEInfo
{
	private GrabQTEProperties grabQTEProperties;
	private int pressCount;
	private float lastPressTime;
	private bool active_;
	private bool leftStickInside;
	private bool rightStickInside;

	public GrabQTEInfo()
	{
		active = false;
	}

	private int pressThreshold
	{
		get
		{
			if (UnitySingleton<InputControlManager>.Instance.IsUsingMouseOrKeyboard)
			{
				// The scaled count is truncated; for example inputCount 10 with a modifier of 0.75
				// needs 7 presses.
				return (int)(grabQTEProperties.inputCount * Tweakables.instance.mcSettings.keyboardQTEPressCountModifier);
			}
			return grabQTEProperties.inputCount;
		}
	}

	private bool active
	{
		get
		{
			return active_;
		}
		set
		{
			// The event fires only on a real change, so repeated Deactivate calls raise it once.
			if (active_ != value)
			{
				active_ = value;
				GameEventManager.GrabQTEActivate(active_);
			}
		}
	}

	public bool IsActive()
	{
		return active;
	}

	public void SetActive(GrabQTEProperties _grabQTEProperties)
	{
		grabQTEProperties = _grabQTEProperties;
		active = true;
		pressCount = 0;
		lastPressTime = 0f;
		// Sticks start as inside, so a stick already pushed out when the QTE opens counts once on
		// the first poll.
		leftStickInside = true;
		rightStickInside = true;
	}

	public void Deactivate()
	{
		active = false;
	}

	public bool OnPress()
	{
		// Counts without the keyboard interval check.
		pressCount++;
		return IsSuccess();
	}

	public bool CheckQTESuccess()
	{
		if (UnitySingleton<InputControlManager>.Instance.IsUsingMouseOrKeyboard)
		{
			// Example: with a 0.1 interval and the last counted press at 2.0, a key at 2.05 is
			// ignored and one at 2.15 counts.
			if (lastPressTime < Time.time - Tweakables.instance.mcSettings.keyboardQTEMinPressInterval && UnitySingleton<InputControlManager>.Instance.AnyKeyDown())
			{
				pressCount++;
				lastPressTime = Time.time;
			}
		}
		else
		{
			float x = UnitySingleton<InputControlManager>.Instance.MoveX();
			float z = UnitySingleton<InputControlManager>.Instance.MoveY();
			bool stickInside = IsStickInside(x, z);
			// Each stick counts on its own outward crossing, so pushing both out in one frame adds
			// two.
			if (leftStickInside && !stickInside)
			{
				pressCount++;
			}
			leftStickInside = stickInside;
			x = UnitySingleton<InputControlManager>.Instance.AimX();
			z = UnitySingleton<InputControlManager>.Instance.AimY();
			stickInside = IsStickInside(x, z);
			if (rightStickInside && !stickInside)
			{
				pressCount++;
			}
			rightStickInside = stickInside;
		}
		return IsSuccess();
	}

	public bool IsSuccess()
	{
		return pressCount >= pressThreshold;
	}

	private bool IsStickInside(float x, float z)
	{
		Vector2 stick = new Vector2(x, z);
		float magnitude = stick.magnitude;
		// Inside means strictly below the threshold; a magnitude equal to the threshold counts as
		// outside.
		return (!(magnitude < Tweakables.instance.mcSettings.stickQTEThresholdValue)) ? false : true;
	}
}
