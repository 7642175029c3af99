/*
 * Asset holding the animation frames for an input prompt. It has three gamepad layout variants
 * each for PS4-style and Xbox pads, plus playback fps and the bindable action the prompt stands
 * for.
 */
using UnityEngine;

public class InputVisual : ScriptableObject
{
	public Sprite[] framesA;

	public Sprite[] framesB;

	public Sprite[] framesC;

	public Sprite[] xboxFramesA;

	public Sprite[] xboxFramesB;

	public Sprite[] xboxFramesC;

	public float fps;

	public InputControlManager.EBindableMCAction correspondingMcAction;

	public Sprite[] GetFrames(GamepadLayout layout)
	{
		// Every gamepad type other than XBox uses the non-Xbox arrays.
		if (UnitySingleton<InputControlManager>.Instance.currentInputGamepadType == InputControlManager.EControlInputGamepadType.XBox)
		{
			return GetXboxframes(layout);
		}
		return GetPs4frames(layout);
	}

	private Sprite[] GetPs4frames(GamepadLayout layout)
	{
		// Any layout other than B or C, including A, uses the A frames.
		switch (layout)
		{
		case GamepadLayout.B:
			return framesB;
		case GamepadLayout.C:
			return framesC;
		default:
			return framesA;
		}
	}

	private Sprite[] GetXboxframes(GamepadLayout layout)
	{
		switch (layout)
		{
		case GamepadLayout.B:
			return xboxFramesB;
		case GamepadLayout.C:
			return xboxFramesC;
		default:
			return xboxFramesA;
		}
	}
}
