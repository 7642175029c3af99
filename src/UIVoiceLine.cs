/*
 * Plays a title voice line once the sound manager and then the global game manager report ready,
 * by chaining their readiness callbacks. A current save slot that is out of range or null gives
 * the first-launch line; otherwise the line comes from the current level of that slot. The chosen
 * event is copied onto this object's own AkSubtitlesEvent before it plays.
 */
using UnityEngine;

public class UIVoiceLine : MonoBehaviour {

    private AkSubtitlesEvent    _subtitleEvent = null;
	public AkSubtitlesEvent _firstLaunchEvent;
	public AkSubtitlesEvent _newGamePlusEvent;


    private void Start(){
        _subtitleEvent = GetComponent<AkSubtitlesEvent>();
        UnitySingleton<SoundManager>.Instance.OnIsReadyCallback(OnSoundManagerReady);
    }

    private void OnSoundManagerReady()
    {
        UnitySingleton<GlobalGameManager>.Instance.GlobalGameManagerReady(OnGlobalGameManagerReady);
    }

    private void OnGlobalGameManagerReady()
    {
        if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot >= 0 && UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot < UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.GameSlots.Length)
		{
			
			// A null slot is treated like having no save at all.
			if(UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.GameSlots[UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot] == null)
			{
				
				if (_subtitleEvent != null && _firstLaunchEvent != null)
				{
					_subtitleEvent.stEvent = _firstLaunchEvent.stEvent;
					_subtitleEvent.Play(null);
				}
			}
			else 
			{
                LevelDescription levelData = UnitySingleton<GlobalGameManager>.Instance._levels[UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.GameSlots[UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot]._gameData._currentLevel];

                if (_subtitleEvent != null)
				{
                    _subtitleEvent.stEvent = levelData._voiceTitle;
					_subtitleEvent.Play(null);
				}
			}
            
		}
        else
        {
            if (_subtitleEvent != null && _firstLaunchEvent != null)
            {
                _subtitleEvent.stEvent = _firstLaunchEvent.stEvent;
                _subtitleEvent.Play(null);
            }
        }
    }

    private void OnDestroy()
    {
        // Stops every sound the engine is playing, not only this voice line.
        AkSoundEngine.StopAll();
    }
}
