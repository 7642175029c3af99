/*
 * Plays named special patterns on a voice NPC pawn through its animator. The string overload of
 * PlaySpecialPattern looks a name up in the dictionary built by CreateMoveEnumsDict. The enum
 * overload then writes the pattern's number to the special-pattern parameter and fires the
 * special-pattern trigger. The nav mesh agent is switched off after Start and after every game
 * reset, so the pawn moves only through its animations. The companion state controller adds the
 * voice-specific animator state hashes on top of the base states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NPCVoicePawnController : AIPawnController
{
    /// <summary>
    /// The integer parameter is set before the trigger fires, so the transition the trigger starts
    /// already reads the new id; for example, IdleSquat sends 6.
    /// </summary>
    public void PlaySpecialPattern(EVoiceSpecialPattern patternId)
    {
        currentSpecialPattern = patternId;
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (int)currentSpecialPattern);
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
        // This runs after base.Start, so the agent ends up disabled whatever the base setup did
        // with it.
        navMeshAgent.enabled = false;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnGameReset()
    {
        base.OnGameReset();
        // This is repeated after base.OnGameReset so the agent is off after a reset just as it is
        // after Start.
        navMeshAgent.enabled = false;
    }

    public override void Update()
    {
        base.Update();
    }

    protected override void CreateMoveEnumsDict()
    {
        // Keys are the enum member names from ToString, so a lookup string must match exactly,
        // including case; for example, "IdleSitOnRock" maps to 14. None is added too, under the
        // key "None".
        _movesEnums = new Dictionary<string, System.Enum>();
        foreach (EVoiceSpecialPattern value in Enum.GetValues(typeof(EVoiceSpecialPattern)))
        {
            _movesEnums.Add(value.ToString(), value);
        }
    }

    /// <summary>
    /// Returns true only when the name resolves to a pattern other than None. An unknown name
    /// throws inside the lookup, which is caught and logged, leaving result at None. The method
    /// then returns false without touching the animator, and passing "None" also gives false.
    /// </summary>
    public override bool PlaySpecialPattern(string enumName)
    {
        EVoiceSpecialPattern result = EVoiceSpecialPattern.None;
        try
        {
            result = (EVoiceSpecialPattern)movesEnums[enumName];
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + enumName);
        }
        if (result != 0)
        {
            // The check is called with the new name before the pattern is played, so it still sees
            // the pattern that is current.
            CheckCurrentSpecialPatternForNextSpecialPattern(enumName);
            PlaySpecialPattern(result);
            return true;
        }
        return false;
    }

    public override void StopSpecialPattern()
    {
        base.StopSpecialPattern();
        // This is cleared after the base stop, so the stored id reads None once the base has ended
        // the pattern.
        currentSpecialPattern = EVoiceSpecialPattern.None;
    }

    private EVoiceSpecialPattern currentSpecialPattern = EVoiceSpecialPattern.None;

    /// <summary>
    /// Values go to the animator as ints, so each number must equal the id the animator's
    /// special-pattern transitions use. 0 means no pattern, and PlaySpecialPattern(string) rejects
    /// it.
    /// </summary>
    public enum EVoiceSpecialPattern
    {
        None = 0,
        GapCloserBasic = 1,
        IdleLevitate = 2,
        IdleBasic = 3,
        IdleSitOnWall = 4,
        IdleTalkMicro = 5,
        IdleSquat = 6,
        EventNemFlyBackToGround = 7,
        EventNemPrison = 8,
        EventNemLookPrison = 9,
        IdleACcrouch = 10,
        IdleBackToWall = 11,
        IdleHanging = 12,
        IdlelegSpread = 13,
        IdleSitOnRock = 14,
        IdleSitNormal = 15,
        IdleSitOnStairs = 16,
        IdleSitScalePillar = 17,
        IdleElbowToWall = 18,
        IdleHighLevitate_01 = 19,
        IdleHighLevitate_02 = 20,
        IdleHighLevitate_03 = 21,
        IdleLookBehind = 22,
        IdleLookStraightBasic = 23,
        IdleLookStraightBoat = 24,
        IdleObservThinking = 25,
        IdleOnTreeScale = 26,
        IdleSearch = 27,
        IdleSitOnBlockCrossingLegs = 28,
        IdleSitOnHighBlock = 29,
        IdleUpsideDownLegSpread = 30
    }
}

public class NPCVoicePawnStateController : AIPawnStateController
{
    public override void InitPawnStates()
    {
        // Base states are registered first. Thirty voice state hashes follow, each named after one
        // of the thirty non-None members of EVoiceSpecialPattern.
        base.InitPawnStates();
        AddState(UnitySingleton<HashManager>.Instance.SVoiceGapCloserBasicwalk);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleLevitateidleLevitate);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleBasicidle);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleSitOnWallidleSitOnWall);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleTalkMicroidleTalkMicro);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceEventNemFlyBackToGroundVoice_eventNemFlyBackToGround);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleSquatidleSquat);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceEventNemLookPrisonVoice_eventNemPrisonLook);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceEventNemPrisonVoice_eventNemPrison);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleACcrouchVoice_idleACcrouch);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleBackToWallVoice_idleBackToWall);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleHangingVoice_idleHanging);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdlelegSpreadVoice_idleLegSpread);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleSitOnRockidleSitOnRock);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleSitNormalidleSitNormal);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleSitOnStairsidleSitOnStairs);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleSitScalePillaridleSitScalePillar);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleElbowToWallVoice_idleElbowToWall);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleHighLevitate_01Voice_idleLevitateHigh_01);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleHighLevitate_02Voice_idleLevitateHigh_02);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleHighLevitate_03Voice_idleLevitateHigh_03);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleLookBehindVoice_idleLookBehind);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleLookStraightBasicVoice_idleLookStraight);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleLookStraightBoatVoice_idleLookStraightBoat);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleObservThinkingVoice_idleObservThinking);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleOnTreeScaleVoice_idleOnTreeScale);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleSearchVoice_idleSearch);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleSitOnBlockCrossingLegsVoice_idleSitOnBlockCrossingLegs);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleSitOnHighBlockVoice_idleSitOnHighBlock);
        AddState(UnitySingleton<HashManager>.Instance.SVoiceIdleUpsideDownLegSpreadVoice_idleLegSpread_UpsideDown);
    }
}
