// Stand-in for the Wwise Unity integration: no audio is made. The sound engine keeps the banks loaded, the events
// playing with their playing ids, states, switches, RTPC values and bus volumes, and calls back the callers.
// Host part (start and tests): PassMarker and EndEvent say that a marker of a playing event passed or that it ended.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum AKRESULT { AK_NotImplemented = 0, AK_Success = 1, AK_Fail = 2, AK_IDNotFound = 15, AK_InvalidParameter = 31 }

[Flags]
public enum AkCallbackType : uint { AK_EndOfEvent = 1, AK_EndOfDynamicSequenceItem = 2, AK_Marker = 4, AK_Duration = 8, AK_Starvation = 32 }

public enum AkActionOnEventType { AkActionOnEventType_Stop, AkActionOnEventType_Pause, AkActionOnEventType_Resume }

public enum AkCurveInterpolation { AkCurveInterpolation_Log3, AkCurveInterpolation_Sine, AkCurveInterpolation_Log1, AkCurveInterpolation_InvSCurve, AkCurveInterpolation_Linear }

public static class AkCallbackManager
{
    public delegate void EventCallback(object in_cookie, AkCallbackType in_type, object in_info);
    public delegate void BankCallback(uint in_bankID, IntPtr in_InMemoryBankPtr, AKRESULT in_eLoadResult, uint in_memPoolId, object in_Cookie);

    public class AkEventCallbackInfo
    {
        public uint eventID, playingID;
        public GameObject gameObject;
    }

    public class AkMarkerCallbackInfo : AkEventCallbackInfo
    {
        public string strLabel;
    }
}

public static class AkSoundEngine
{
    /// <summary>An event playing on a game object.</summary>
    public class Playing
    {
        public uint playingID, eventID;
        public GameObject gameObject;
        public bool paused;
        internal uint flags;
        internal AkCallbackManager.EventCallback callback;
        internal object cookie;
    }

    static readonly List<Playing> playing = new List<Playing>();
    static readonly List<Action> pendingCallbacks = new List<Action>();
    static readonly Dictionary<uint, uint> states = new Dictionary<uint, uint>();
    static readonly Dictionary<KeyValuePair<GameObject, uint>, uint> switches = new Dictionary<KeyValuePair<GameObject, uint>, uint>();
    static readonly Dictionary<KeyValuePair<GameObject, uint>, float> rtpcs = new Dictionary<KeyValuePair<GameObject, uint>, float>();
    static readonly Dictionary<GameObject, float> busVolumes = new Dictionary<GameObject, float>();
    internal static readonly HashSet<string> banks = new HashSet<string>();
    static uint nextPlayingID;
    static string language = "English(US)";

    static AkSoundEngine()
    {
        Engine.ResetHooks += () =>
        {
            playing.Clear(); pendingCallbacks.Clear(); states.Clear(); switches.Clear(); rtpcs.Clear();
            busVolumes.Clear(); banks.Clear(); nextPlayingID = 0; language = "English(US)";
            AkBankManager.Reset();
        };
        Engine.FrameHooks += PostCallbacks;
    }

    /// <summary>Wwise's short id of a name: the 32-bit FNV-1 hash of its lower-case form.</summary>
    public static uint GetIDFromString(string name)
    {
        uint h = 2166136261;
        foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name.ToLowerInvariant())) h = (h * 16777619) ^ b;
        return h;
    }

    /// <summary>Runs the callbacks due (once a frame, as the integration does).</summary>
    public static void PostCallbacks()
    {
        var due = pendingCallbacks.ToArray();
        pendingCallbacks.Clear();
        foreach (var c in due) c();
    }

    static void Call(Playing p, AkCallbackType type, object info)
    {
        if (p.callback != null && (p.flags & (uint)type) != 0) pendingCallbacks.Add(() => p.callback(p.cookie, type, info));
    }

    public static uint PostEvent(uint in_eventID, GameObject in_gameObjectID, uint in_uFlags = 0, AkCallbackManager.EventCallback in_pfnCallback = null, object in_pCookie = null)
    {
        // Any non-zero id gets a new playing id whatever banks are loaded, while Wwise gives 0 for
        // an event that no loaded bank holds.
        if (in_eventID == 0) return 0;
        var p = new Playing { playingID = ++nextPlayingID, eventID = in_eventID, gameObject = in_gameObjectID, flags = in_uFlags, callback = in_pfnCallback, cookie = in_pCookie };
        playing.Add(p);
        return p.playingID;
    }

    public static uint PostEvent(string in_pszEventName, GameObject in_gameObjectID, uint in_uFlags = 0, AkCallbackManager.EventCallback in_pfnCallback = null, object in_pCookie = null) =>
        PostEvent(GetIDFromString(in_pszEventName), in_gameObjectID, in_uFlags, in_pfnCallback, in_pCookie);

    /// <summary>The events playing now.</summary>
    public static IEnumerable<Playing> PlayingEvents => playing.ToArray();

    /// <summary>Host: a marker of the playing event passed; calls back the callers that asked for markers.</summary>
    public static void PassMarker(uint playingID, string label)
    {
        var p = playing.FirstOrDefault(e => e.playingID == playingID);
        if (p != null) Call(p, AkCallbackType.AK_Marker, new AkCallbackManager.AkMarkerCallbackInfo { eventID = p.eventID, playingID = playingID, gameObject = p.gameObject, strLabel = label });
    }

    /// <summary>Host: the playing event came to its end.</summary>
    public static void EndEvent(uint playingID) { foreach (var p in playing.Where(e => e.playingID == playingID).ToArray()) End(p); }

    static void End(Playing p)
    {
        playing.Remove(p);
        Call(p, AkCallbackType.AK_EndOfEvent, new AkCallbackManager.AkEventCallbackInfo { eventID = p.eventID, playingID = p.playingID, gameObject = p.gameObject });
    }

    public static AKRESULT ExecuteActionOnEvent(uint in_eventID, AkActionOnEventType in_ActionType, GameObject in_gameObjectID = null, int in_uTransitionDuration = 0, AkCurveInterpolation in_eFadeCurve = AkCurveInterpolation.AkCurveInterpolation_Linear)
    {
        // The transition duration and fade curve are ignored: Stop ends the event at once and
        // Pause or Resume only sets the flag, where Wwise fades over the given time.
        foreach (var p in playing.Where(e => e.eventID == in_eventID && (in_gameObjectID == null || e.gameObject == in_gameObjectID)).ToArray())
        {
            if (in_ActionType == AkActionOnEventType.AkActionOnEventType_Stop) End(p);
            else p.paused = in_ActionType == AkActionOnEventType.AkActionOnEventType_Pause;
        }
        return AKRESULT.AK_Success;
    }

    public static AKRESULT ExecuteActionOnEvent(string in_eventName, AkActionOnEventType in_ActionType, GameObject in_gameObjectID = null, int in_uTransitionDuration = 0, AkCurveInterpolation in_eFadeCurve = AkCurveInterpolation.AkCurveInterpolation_Linear) =>
        ExecuteActionOnEvent(GetIDFromString(in_eventName), in_ActionType, in_gameObjectID, in_uTransitionDuration, in_eFadeCurve);

    /// <summary>Stops the playing id's event alone (as AkEvent.Stop does).</summary>
    public static void StopPlayingID(uint in_playingID) => EndEvent(in_playingID);

    public static void StopAll() { foreach (var p in playing.ToArray()) End(p); }
    public static void StopAll(GameObject in_gameObjectID) { foreach (var p in playing.Where(e => e.gameObject == in_gameObjectID).ToArray()) End(p); }

    public static AKRESULT SetState(uint in_stateGroup, uint in_state) { states[in_stateGroup] = in_state; return AKRESULT.AK_Success; }

    public static AKRESULT SetSwitch(uint in_switchGroup, uint in_switchState, GameObject in_gameObjectID)
    {
        switches[new KeyValuePair<GameObject, uint>(in_gameObjectID, in_switchGroup)] = in_switchState;
        return AKRESULT.AK_Success;
    }

    public static AKRESULT SetSwitch(string in_pszSwitchGroup, string in_pszSwitchState, GameObject in_gameObjectID) =>
        SetSwitch(GetIDFromString(in_pszSwitchGroup), GetIDFromString(in_pszSwitchState), in_gameObjectID);

    public static AKRESULT GetSwitch(uint in_switchGroup, GameObject in_gameObjectID, out uint out_rSwitchState) =>
        switches.TryGetValue(new KeyValuePair<GameObject, uint>(in_gameObjectID, in_switchGroup), out out_rSwitchState) ? AKRESULT.AK_Success : AKRESULT.AK_IDNotFound;

    /// <summary>A null game object sets the global value.</summary>
    public static AKRESULT SetRTPCValue(uint in_rtpcID, float in_value, GameObject in_gameObjectID = null, int in_uValueChangeDuration = 0, AkCurveInterpolation in_eFadeCurve = AkCurveInterpolation.AkCurveInterpolation_Linear)
    {
        // The change duration and curve are ignored and the value is set at once, where Wwise
        // ramps to it over that time.
        rtpcs[new KeyValuePair<GameObject, uint>(in_gameObjectID, in_rtpcID)] = in_value;
        return AKRESULT.AK_Success;
    }

    /// <summary>io_rValueType: 1 asks for the global value, 2 for the game object's (the global one when it has none); on return, which one was given.</summary>
    public static AKRESULT GetRTPCValue(uint in_rtpcID, GameObject in_gameObjectID, uint in_playingID, out float out_rValue, ref int io_rValueType)
    {
        // in_playingID is never read, so no per-playing-id value is kept as in Wwise; any type
        // other than 2 is answered with the global value.
        if (io_rValueType == 2 && in_gameObjectID != null && rtpcs.TryGetValue(new KeyValuePair<GameObject, uint>(in_gameObjectID, in_rtpcID), out out_rValue))
            return AKRESULT.AK_Success;
        io_rValueType = 1;
        return rtpcs.TryGetValue(new KeyValuePair<GameObject, uint>(null, in_rtpcID), out out_rValue) ? AKRESULT.AK_Success : AKRESULT.AK_IDNotFound;
    }

    public static AKRESULT SetGameObjectOutputBusVolume(GameObject in_emitterID, float in_fControlValue) { busVolumes[in_emitterID] = in_fControlValue; return AKRESULT.AK_Success; }

    public static AKRESULT SetCurrentLanguage(string in_pszLanguageName) { language = in_pszLanguageName; return AKRESULT.AK_Success; }
    public static string GetCurrentLanguage() => language;
    public static bool IsBankLoaded(string bankName) => banks.Contains(bankName);
}

/// <summary>Loads banks by name, counting the loads of each; an unload is carried out by DoUnloadBanks.</summary>
public static class AkBankManager
{
    static readonly Dictionary<string, int> refs = new Dictionary<string, int>();
    static readonly List<string> toUnload = new List<string>();
    static readonly List<KeyValuePair<string, AkCallbackManager.BankCallback>> asyncLoads = new List<KeyValuePair<string, AkCallbackManager.BankCallback>>();

    static AkBankManager() { Engine.FrameHooks += FinishAsyncLoads; }

    internal static void Reset() { refs.Clear(); toUnload.Clear(); asyncLoads.Clear(); }

    public static void LoadBank(string name, bool decodeBank, bool saveDecodedBank)
    {
        // decodeBank and saveDecodedBank are ignored and any name counts as loaded, where Wwise's
        // AkBankManager decodes when asked and reports an error for a bank it cannot find.
        refs.TryGetValue(name, out int n);
        refs[name] = n + 1;
        toUnload.Remove(name);
        AkSoundEngine.banks.Add(name);
    }

    /// <summary>The bank is loaded and the callback called on the next frame.</summary>
    public static void LoadBankAsync(string name, AkCallbackManager.BankCallback callback = null) =>
        asyncLoads.Add(new KeyValuePair<string, AkCallbackManager.BankCallback>(name, callback));

    static void FinishAsyncLoads()
    {
        var due = asyncLoads.ToArray();
        asyncLoads.Clear();
        foreach (var l in due)
        {
            LoadBank(l.Key, false, false);
            l.Value?.Invoke(AkSoundEngine.GetIDFromString(l.Key), IntPtr.Zero, AKRESULT.AK_Success, 0, null);
        }
    }

    public static void UnloadBank(string name)
    {
        if (!refs.TryGetValue(name, out int n)) return;
        if (n > 1) refs[name] = n - 1;
        else { refs.Remove(name); toUnload.Add(name); }
    }

    public static void DoUnloadBanks()
    {
        foreach (var name in toUnload) AkSoundEngine.banks.Remove(name);
        toUnload.Clear();
    }
}
