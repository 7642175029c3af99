/// <summary>
/// Builds PS4 descriptors: settings in "Settings"/"Data" at 64 KB, each slot in "Game" as
/// "Slots/GameSlot" plus a two-digit number at 64 KB, and global data in "Game"/"Data" at 128 KB.
/// Settings and slots reuse the settings text keys. For global data, the subtitle and details are
/// built from the current slot's level name and game state only when global data exists,
/// AllGameSlot is non-empty and _currentGameSlot is within GameSlots. Otherwise the subtitle is the
/// empty-save text and the details stay empty. Arena maps to combat text, PostCombatPath and Outro
/// map to post-combat text, and every other state maps to path text.
/// </summary>
public class PS4FileInfoFactory : FileInfoFactory
{
	public override NORRELIAFileInfo CreateSetting()
	{
		var o = new PS4FileInfo("Settings", "Data", typeof(SettingsManager.SettingsData), 64,
			UnitySingleton<LocalizationManager>.Instance.GetText("SAVEDATA_SETTINGS_TITLE", SettingsManager.SystemLanguage),
			UnitySingleton<LocalizationManager>.Instance.GetText("SAVEDATA_SETTINGS_SUBTITLE", SettingsManager.SystemLanguage),
			UnitySingleton<LocalizationManager>.Instance.GetText("SAVEDATA_SETTINGS_DETAILS", SettingsManager.SystemLanguage));
		return o;
	}

	public override NORRELIAFileInfo CreateGameSlot(int i)
	{
		var o = new PS4FileInfo("Game", "Slots/GameSlot" + i.ToString("D2"), typeof(GameSlotInfo), 64, UnitySingleton<LocalizationManager>.Instance.GetText("SAVEDATA_SETTINGS_TITLE", SettingsManager.SystemLanguage), UnitySingleton<LocalizationManager>.Instance.GetText("SAVEDATA_SETTINGS_SUBTITLE", SettingsManager.SystemLanguage), UnitySingleton<LocalizationManager>.Instance.GetText("SAVEDATA_SETTINGS_DETAILS", SettingsManager.SystemLanguage));
		return o;
	}

	public override NORRELIAFileInfo CreateGlobalGameData()
	{
        var sub = string.Empty;
        var details = string.Empty;
        if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameData != null && UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.AllGameSlot != null && UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.AllGameSlot.Length > 0
            && UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot >= 0 && UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot < UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.GameSlots.Length)
        {
            var data = UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.GameSlots[UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot]._gameData;
            sub = string.Format(UnitySingleton<LocalizationManager>.Instance.GetText("SAVEDATA_SUBTITLE", SettingsManager.SystemLanguage), UnitySingleton<LocalizationManager>.Instance.GetText(UnitySingleton<GlobalGameManager>.Instance._levels.GetName(data._currentLevel), SettingsManager.SystemLanguage));
			string gameStateKey;
			switch (data._currentGameState)
			{
				case GameState.Arena: gameStateKey = "GAMESTATE_COMBAT"; break;
				case GameState.PostCombatPath: gameStateKey = "GAMESTATE_POSTCOMBAT"; break;
				case GameState.Outro: gameStateKey = "GAMESTATE_POSTCOMBAT"; break;
				default: gameStateKey = "GAMESTATE_PATH"; break;
			}
            details = string.Format(UnitySingleton<LocalizationManager>.Instance.GetText("SAVEDATA_DETAILS", SettingsManager.SystemLanguage), UnitySingleton<LocalizationManager>.Instance.GetText(UnitySingleton<GlobalGameManager>.Instance._levels.GetName(data._currentLevel), SettingsManager.SystemLanguage), UnitySingleton<LocalizationManager>.Instance.GetText(gameStateKey), SettingsManager.SystemLanguage);
        }
        else
        {
            sub = UnitySingleton<LocalizationManager>.Instance.GetText("SAVEDATA_EMPTY_SUBTITLE", SettingsManager.SystemLanguage);
        }


        var o = new PS4FileInfo("Game", "Data", typeof(GlobalGameDataInfo), 128,
            UnitySingleton<LocalizationManager>.Instance.GetText("SAVEDATA_TITLE", SettingsManager.SystemLanguage),
            sub,
            details);

        return o;
    }
}
