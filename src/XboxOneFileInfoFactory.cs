/// <summary>
/// Builds Xbox One descriptors: settings use the bare name Settings, slots use GameSlot_ plus a
/// two-digit number (slot 7 is GameSlot_07.data), and global data uses Game.data.
/// </summary>
public class XboxOneFileInfoFactory : FileInfoFactory
{
	public override NORRELIAFileInfo CreateSetting()
	{
		var o = new XboxOneFileInfo("Settings", typeof(SettingsManager.SettingsData));
		return o;
    }

	public override NORRELIAFileInfo CreateGameSlot(int i)
	{
		var o = new XboxOneFileInfo("GameSlot_" + i.ToString("D2")  + ".data", typeof(GameSlotInfo));
		return o;
	}

	public override NORRELIAFileInfo CreateGlobalGameData()
	{
		var o = new XboxOneFileInfo("Game.data", typeof(GlobalGameDataInfo));
		return o;
    }
}
