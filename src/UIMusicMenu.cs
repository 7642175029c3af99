/*
 * Starts menu music once two managers are ready. Start waits on the sound manager, whose callback
 * then waits on the global game manager, and only that second callback picks and posts a music
 * event. The track is the music title of the level saved in the current game slot. The "LAW" level
 * entry is used instead when the slot index is out of range or the slot is empty. Destroying the
 * component stops all playback in the sound engine.
 */
using UnityEngine;

public class UIMusicMenu : MonoBehaviour
{
	private void Start()
	{
		UnitySingleton<SoundManager>.Instance.OnIsReadyCallback(OnSoundManagerReady);
	}

	private void OnSoundManagerReady()
	{
		UnitySingleton<GlobalGameManager>.Instance.GlobalGameManagerReady(OnGlobalGameManagerReady);
	}

	private void OnGlobalGameManagerReady()
	{
		// The index is range-checked before GameSlots is indexed. For example, -1, or a value
		// equal to GameSlots.Length, skips to the fallback branch at the bottom.
		if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot >= 0 && UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot < UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.GameSlots.Length)
		{
			if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.GameSlots[UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot] == null)
			{
				LevelDescription levelDescription = UnitySingleton<GlobalGameManager>.Instance._levels["LAW"];
				if (levelDescription != null && levelDescription._musicTitle != null)
				{
					UnitySingleton<SoundManager>.Instance.PostMusicEvent(levelDescription._musicTitle, UnitySingleton<SoundManager>.Instance.gameObject);
				}
			}
			else
			{
				// The level key is the _currentLevel stored in the slot's game data.
				LevelDescription levelDescription2 = UnitySingleton<GlobalGameManager>.Instance._levels[UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.GameSlots[UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot]._gameData._currentLevel];
				if (levelDescription2._musicTitle != null)
				{
					UnitySingleton<SoundManager>.Instance.PostMusicEvent(levelDescription2._musicTitle, UnitySingleton<SoundManager>.Instance.gameObject);
				}
			}
		}
		else
		{
			LevelDescription levelDescription3 = UnitySingleton<GlobalGameManager>.Instance._levels["LAW"];
			if (levelDescription3 != null && levelDescription3._musicTitle != null)
			{
				UnitySingleton<SoundManager>.Instance.PostMusicEvent(levelDescription3._musicTitle, UnitySingleton<SoundManager>.Instance.gameObject);
			}
		}
	}

	private void OnDestroy()
	{
		// StopAll halts every sound in the engine, not only the music posted here.
		AkSoundEngine.StopAll();
	}
}
