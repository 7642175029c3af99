/// <summary>
/// Abstract factory that builds the per-platform file descriptors for settings, numbered game slots
/// and global game data.
/// </summary>
public abstract class FileInfoFactory
{
	public abstract NORRELIAFileInfo CreateSetting();
	public abstract NORRELIAFileInfo CreateGameSlot(int i);
	public abstract NORRELIAFileInfo CreateGlobalGameData();
}
