/*
 * Supplies an eight-press sequence, enabled outside demo builds. Entering it raises the
 * NORRELIACode achievement event, plays a sound and unlocks speedrun.
 */
using InControl;

public class MainMenuNORRELIACode : MainMenuCheatCode
{
	private InputControlType[] cheatCode = new InputControlType[8]
	{
		InputControlType.DPadUp,
		InputControlType.DPadDown,
		InputControlType.DPadLeft,
		InputControlType.DPadRight,
		InputControlType.LeftTrigger,
		InputControlType.RightTrigger,
		InputControlType.LeftBumper,
		InputControlType.RightBumper
	};

	public override InputControlType[] GetCheatCode()
	{
		return cheatCode;
	}

	public override bool IsEnabled()
	{
		return !Tweakables.instance.buildParameters.IsBuildDemo();
	}

	public override void ActivateCheat()
	{
		// The event is raised before the flag is set, so MainMenu's handler still sees speedrun as
		// locked. Saving happens only on the first unlock.
		GameEventManager.AchievementEvent(AchievementEvent.EAchievementEvent.NORRELIACode);
		UnitySingleton<SoundManager>.Instance.PostEvent(AK.EVENTS.PLAY_TGBCHEAT, base.gameObject);
		if (!UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._speedrunUnlocked)
		{
			UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._speedrunUnlocked = true;
			UnitySingleton<GlobalGameManager>.Instance.Save();
		}
	}
}
