/// <summary>
/// Builds PC descriptors with flat file names: Settings.xml, Game.data, and GameSlot_ plus a
/// two-digit slot number, so slot 3 becomes GameSlot_03.data.
/// </summary>
public class PCFileInfoFactory : FileInfoFactory
{
	public override NORRELIAFileInfo CreateSetting()
	{
		var o = new PCFileInfo("Settings.xml", typeof(SettingsManager.SettingsData));
		return o;
    }

	public override NORRELIAFileInfo CreateGameSlot(int i)
	{
		var o = new PCFileInfo("GameSlot_" + i.ToString("D2") + ".data", typeof(GameSlotInfo));
		return o;
	}

	public override NORRELIAFileInfo CreateGlobalGameData()
	{
		var o = new PCFileInfo("Game.data", typeof(GlobalGameDataInfo));
		return o;
    }
}
