/*
 * Holds inspector-set localization IDs, colors and button sprites for each pad action, and hands
 * them out by action type. The text and color lookups are plain switches that fall back to an
 * empty string and white. The sprite lookup reads the gamepad layout setting itself instead of
 * taking it as an argument. Under layout C the square sprite goes to DODGE, under every other
 * layout it goes to SLASH, and every other action gets the cross sprite.
 */
using UnityEngine;

public class UIPadLayoutManager : MonoBehaviour
{
	[Header("Action Display Parameters")]
	public string moveLoc;

	public Color moveColor;

	public string shootLoc;

	public Color shootColor;

	public string slashLoc;

	public Color slashColor;

	public string dodgeLoc;

	public Color dodgeColor;

	public string parryLoc;

	public Color parryColor;

	public string chargedShotLoc;

	public Color chargedShotColor;

	[Header("Input Images Parameters")]
	public Sprite ps4SquareImg;

	public Sprite ps4CrossImg;

	public Sprite xboxSquareImg;

	public Sprite xboxCrossImg;

	public string GetActionLoc(UIPadActionType type)
	{
		switch (type)
		{
		case UIPadActionType.MOVE:
			return moveLoc;
		case UIPadActionType.SHOOT:
			return shootLoc;
		case UIPadActionType.SLASH:
			return slashLoc;
		case UIPadActionType.DODGE:
			return dodgeLoc;
		case UIPadActionType.PARRY:
			return parryLoc;
		case UIPadActionType.CHARGEDSHOT:
			return chargedShotLoc;
		default:
			return string.Empty;
		}
	}

	public Color GetActionColor(UIPadActionType type)
	{
		switch (type)
		{
		case UIPadActionType.MOVE:
			return moveColor;
		case UIPadActionType.SHOOT:
			return shootColor;
		case UIPadActionType.SLASH:
			return slashColor;
		case UIPadActionType.DODGE:
			return dodgeColor;
		case UIPadActionType.PARRY:
			return parryColor;
		case UIPadActionType.CHARGEDSHOT:
			return chargedShotColor;
		default:
			return Color.white;
		}
	}

	public Sprite GetInputSprite(UIPadActionType type, bool ps4)
	{
		// Example: under layout C, (DODGE, true) returns ps4SquareImg and (SLASH, true) returns
		// ps4CrossImg; under any other layout these two results swap.
		if (SettingsManager.Instance.Data._inputSettings.GamepadLayout != GamepadLayout.C)
		{
			if (ps4)
			{
				return (type != UIPadActionType.SLASH) ? ps4CrossImg : ps4SquareImg;
			}
			return (type != UIPadActionType.SLASH) ? xboxCrossImg : xboxSquareImg;
		}
		if (ps4)
		{
			return (type != UIPadActionType.DODGE) ? ps4CrossImg : ps4SquareImg;
		}
		return (type != UIPadActionType.DODGE) ? xboxCrossImg : xboxSquareImg;
	}
}
