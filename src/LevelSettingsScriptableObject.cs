using System;
using UnityEngine;

/// <summary>
/// Per-level settings: the level's sound events and banks, and the rules of its combat.
/// </summary>
public class LevelSettingsScriptableObject : ScriptableObject
{
    /// <summary>A music state the boss phase keeps even where the mode would change it.</summary>
    [Serializable]
    public class MusicException
    {
        public int _phase;
        public AkStateReference _state;
    }

    public bool noArenaCombat;
    public bool hasMultipleEnemies;
    public float igsFreeSpaceRadius = 5f;

    public AkSwitchReference defaultFootStep;
    public AkBankReference levelBank;
    public AkBankReference dialogsBank;

    public AkEventReference resetSoundEvent;
    public AkEventReference stopCutsceneEvent;
    public AkEventReference pathStartSoundEvent;
    public AkEventReference arenaStartSoundEvent;
    public AkEventReference postCombatPathStartSoundEvent;
    public AkEventReference pathEndSoundEvent;
    public AkEventReference arenaEndSoundEvent;
    public AkEventReference postCombatPathEndSoundEvent;

    public MusicException[] musicExceptions;
    public MusicException[] easyMusicExceptions;

    public bool wwiseIncludeMiniFury;
    public bool wwiseUseFuryState;
    public FocusPointCameraSettings furyFocusPointCameraSettings;
}
