/*
 * Supplies a four-press D-pad sequence, enabled only in demo builds, that plays a sound and turns
 * on main menu debug mode.
 */
using InControl;

public class MainMenuDemoCode : MainMenuCheatCode
{
	private InputControlType[] cheatCode = new InputControlType[4]
	{
		InputControlType.DPadLeft,
		InputControlType.DPadLeft,
		InputControlType.DPadRight,
		InputControlType.DPadRight
	};

	public override InputControlType[] GetCheatCode()
	{
		return cheatCode;
	}

	public override bool IsEnabled()
	{
		return Tweakables.instance.buildParameters.IsBuildDemo();
	}

	public override void ActivateCheat()
	{
		UnitySingleton<SoundManager>.Instance.PostEvent(AK.EVENTS.PLAY_TGBCHEAT, base.gameObject);
		GameEventManager.EnableMainMenuDebug();
	}
}
