// Stand-in for Steamworks.NET and its SteamManager sample: one local user whose stats, achievements and
// leaderboards are kept in memory. Asynchronous calls return a handle and answer through the CallResult or
// Callback the code registers, when SteamAPI.RunCallbacks runs (SteamManager calls it every frame). DLC is
// never owned unless a test says so; the overlay opens nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Steamworks
{
    public enum EResult { k_EResultOK = 1, k_EResultInvalidParam = 8 }
    public enum ELeaderboardDataRequest { k_ELeaderboardDataRequestGlobal = 0, k_ELeaderboardDataRequestFriends = 2 }
    public enum ELeaderboardUploadScoreMethod { k_ELeaderboardUploadScoreMethodKeepBest = 1 }
    public enum EOverlayToStoreFlag { k_EOverlayToStoreFlag_None = 0, k_EOverlayToStoreFlag_AddToCart = 1, k_EOverlayToStoreFlag_AddToCartAndShow = 2 }

    public struct AppId_t : IEquatable<AppId_t>
    {
        public uint m_AppId;
        public AppId_t(uint value) { m_AppId = value; }
        public bool Equals(AppId_t other) => m_AppId == other.m_AppId;
        public override bool Equals(object obj) => obj is AppId_t o && Equals(o);
        public override int GetHashCode() => m_AppId.GetHashCode();
        public static bool operator ==(AppId_t a, AppId_t b) => a.m_AppId == b.m_AppId;
        public static bool operator !=(AppId_t a, AppId_t b) => a.m_AppId != b.m_AppId;
    }

    public struct CGameID
    {
        public ulong m_GameID;
        public CGameID(AppId_t appId) { m_GameID = appId.m_AppId; }
        public static explicit operator ulong(CGameID id) => id.m_GameID;
    }

    public struct CSteamID : IEquatable<CSteamID>
    {
        public ulong m_SteamID;
        public CSteamID(ulong id) { m_SteamID = id; }
        public bool Equals(CSteamID other) => m_SteamID == other.m_SteamID;
        public override bool Equals(object obj) => obj is CSteamID o && Equals(o);
        public override int GetHashCode() => m_SteamID.GetHashCode();
        public static bool operator ==(CSteamID a, CSteamID b) => a.m_SteamID == b.m_SteamID;
        public static bool operator !=(CSteamID a, CSteamID b) => a.m_SteamID != b.m_SteamID;
    }

    public struct SteamAPICall_t
    {
        public ulong m_SteamAPICall;
        public SteamAPICall_t(ulong value) { m_SteamAPICall = value; }
    }

    public struct SteamLeaderboard_t : IEquatable<SteamLeaderboard_t>
    {
        public ulong m_SteamLeaderboard;
        public SteamLeaderboard_t(ulong value) { m_SteamLeaderboard = value; }
        public bool Equals(SteamLeaderboard_t other) => m_SteamLeaderboard == other.m_SteamLeaderboard;
        public override bool Equals(object obj) => obj is SteamLeaderboard_t o && Equals(o);
        public override int GetHashCode() => m_SteamLeaderboard.GetHashCode();
        public static bool operator ==(SteamLeaderboard_t a, SteamLeaderboard_t b) => a.m_SteamLeaderboard == b.m_SteamLeaderboard;
        public static bool operator !=(SteamLeaderboard_t a, SteamLeaderboard_t b) => a.m_SteamLeaderboard != b.m_SteamLeaderboard;
    }

    public struct SteamLeaderboardEntries_t
    {
        public ulong m_SteamLeaderboardEntries;
        public SteamLeaderboardEntries_t(ulong value) { m_SteamLeaderboardEntries = value; }
    }

    public struct LeaderboardEntry_t
    {
        public CSteamID m_steamIDUser;
        public int m_nGlobalRank;
        public int m_nScore;
        public int m_cDetails;
    }

    public struct LeaderboardFindResult_t { public SteamLeaderboard_t m_hSteamLeaderboard; public byte m_bLeaderboardFound; }

    public struct LeaderboardScoresDownloaded_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
        public int m_cEntryCount;
    }

    public struct LeaderboardScoreUploaded_t { public byte m_bSuccess; public byte m_bScoreChanged; public int m_nGlobalRankNew; }
    public struct UserStatsReceived_t { public ulong m_nGameID; public EResult m_eResult; }
    public struct UserStatsStored_t { public ulong m_nGameID; public EResult m_eResult; }
    public struct UserAchievementStored_t { public ulong m_nGameID; }

    /// <summary>Settings of the stand-in (not a Steam API): who the user is and what the app has.</summary>
    public static class SteamStandIn
    {
        public static AppId_t AppId;
        public static CSteamID UserId;
        public static string PersonaName, GameLanguage, IPCountry;
        /// <summary>The DLC of the app, all released.</summary>
        public static readonly List<KeyValuePair<AppId_t, string>> Dlc = new List<KeyValuePair<AppId_t, string>>();

        internal static readonly HashSet<AppId_t> ownedDlc = new HashSet<AppId_t>();
        internal static readonly HashSet<string> achieved = new HashSet<string>();
        internal static readonly Dictionary<string, SteamLeaderboard_t> boardsByName = new Dictionary<string, SteamLeaderboard_t>();
        internal static readonly Dictionary<SteamLeaderboard_t, List<Entry>> boards = new Dictionary<SteamLeaderboard_t, List<Entry>>();
        internal static readonly Dictionary<ulong, List<Entry>> downloads = new Dictionary<ulong, List<Entry>>();
        internal static readonly List<KeyValuePair<ulong, object>> results = new List<KeyValuePair<ulong, object>>();
        internal static readonly List<object> posted = new List<object>();
        internal static readonly List<Action<object>> listeners = new List<Action<object>>();
        internal static readonly List<ICallResult> callResults = new List<ICallResult>();
        internal static ulong lastHandle;

        internal class Entry { public CSteamID user; public int score, rank; public int[] details; }

        static SteamStandIn() { Engine.ResetHooks += Reset; Reset(); }

        /// <summary>For tests only: the user now owns (and has installed) the DLC, or no longer does.</summary>
        public static void SetDlcOwned(AppId_t dlc, bool owned)
        {
            if (owned) ownedDlc.Add(dlc); else ownedDlc.Remove(dlc);
        }

        static void Reset()
        {
            ownedDlc.Clear(); achieved.Clear(); boardsByName.Clear(); boards.Clear(); downloads.Clear();
            results.Clear(); posted.Clear(); listeners.Clear(); callResults.Clear(); Dlc.Clear();
            AppId = new AppId_t(480); UserId = new CSteamID(76561197960265729UL); PersonaName = "Player"; GameLanguage = "english"; IPCountry = "US";
        }

        internal static SteamAPICall_t Answer(object result)
        {
            results.Add(new KeyValuePair<ulong, object>(++lastHandle, result));
            return new SteamAPICall_t(lastHandle);
        }

        /// <summary>Entries of a board, best first: the game's boards keep the lowest score (times, hits) on top.</summary>
        internal static List<Entry> Board(SteamLeaderboard_t b) => boards.TryGetValue(b, out var l) ? l : new List<Entry>();

        internal static SteamAPICall_t Download(SteamLeaderboard_t b, IEnumerable<Entry> entries)
        {
            var board = Board(b);
            var list = entries.Select(e => new Entry { user = e.user, score = e.score, details = e.details, rank = board.IndexOf(e) + 1 }).ToList();
            downloads[++lastHandle] = list;
            return Answer(new LeaderboardScoresDownloaded_t { m_hSteamLeaderboard = b, m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t(lastHandle), m_cEntryCount = list.Count });
        }
    }

    internal interface ICallResult { ulong Handle { get; } bool Deliver(object result); }

    public static class SteamAPI
    {
        /// <summary>Delivers the finished calls to their CallResult and the posted events to their Callbacks.</summary>
        public static void RunCallbacks()
        {
            foreach (var ev in SteamStandIn.posted.ToArray())
            {
                SteamStandIn.posted.Remove(ev);
                foreach (var l in SteamStandIn.listeners.ToArray()) l(ev);
            }
            foreach (var r in SteamStandIn.results.ToArray())
            {
                var cr = SteamStandIn.callResults.FirstOrDefault(c => c.Handle == r.Key);
                if (cr == null) continue;
                SteamStandIn.results.Remove(r);
                SteamStandIn.callResults.Remove(cr);
                cr.Deliver(r.Value);
            }
        }
    }

    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        public static Callback<T> Create(DispatchDelegate func)
        {
            SteamStandIn.listeners.Add(o => { if (o is T t) func(t); });
            return new Callback<T>();
        }
    }

    public sealed class CallResult<T> : ICallResult
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);
        APIDispatchDelegate func;
        public ulong Handle { get; private set; }

        public CallResult(APIDispatchDelegate func = null) { this.func = func; }
        public static CallResult<T> Create(APIDispatchDelegate func = null) => new CallResult<T>(func);

        /// <summary>Waits for the call's answer, dropping any call it waited for before.</summary>
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            if (func != null) this.func = func;
            Handle = hAPICall.m_SteamAPICall;
            if (!SteamStandIn.callResults.Contains(this)) SteamStandIn.callResults.Add(this);
        }

        bool ICallResult.Deliver(object result)
        {
            if (!(result is T t)) return false;
            func?.Invoke(t, false);
            return true;
        }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() => SteamStandIn.AppId;
        public static string GetIPCountry() => SteamStandIn.IPCountry;
        /// <summary>There is no overlay here.</summary>
        public static bool IsOverlayEnabled() => false;
    }

    public static class SteamApps
    {
        public static string GetCurrentGameLanguage() => SteamStandIn.GameLanguage;
        public static bool BIsDlcInstalled(AppId_t appID) => SteamStandIn.ownedDlc.Contains(appID);
        public static int GetDLCCount() => SteamStandIn.Dlc.Count;

        public static bool BGetDLCDataByIndex(int iDLC, out AppId_t pAppID, out bool pbAvailable, out string pchName, int cchNameBufferSize)
        {
            bool ok = iDLC >= 0 && iDLC < SteamStandIn.Dlc.Count;
            pAppID = ok ? SteamStandIn.Dlc[iDLC].Key : default(AppId_t);
            pbAvailable = ok;
            pchName = ok ? SteamStandIn.Dlc[iDLC].Value : "";
            return ok;
        }
    }

    public static class SteamFriends
    {
        public static string GetPersonaName() => SteamStandIn.PersonaName;
        public static string GetFriendPersonaName(CSteamID steamIDFriend) => steamIDFriend == SteamStandIn.UserId ? SteamStandIn.PersonaName : "";
        /// <summary>Opens nothing: there is no store here.</summary>
        public static void ActivateGameOverlayToStore(AppId_t nAppID, EOverlayToStoreFlag eFlag) { }
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID() => SteamStandIn.UserId;
    }

    public static class SteamUserStats
    {
        public static bool RequestCurrentStats()
        {
            SteamStandIn.posted.Add(new UserStatsReceived_t { m_nGameID = SteamStandIn.AppId.m_AppId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        public static bool StoreStats()
        {
            SteamStandIn.posted.Add(new UserStatsStored_t { m_nGameID = SteamStandIn.AppId.m_AppId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = SteamStandIn.achieved.Contains(pchName);
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            if (SteamStandIn.achieved.Add(pchName))
                SteamStandIn.posted.Add(new UserAchievementStored_t { m_nGameID = SteamStandIn.AppId.m_AppId });
            return true;
        }

        /// <summary>Shows the progress to the user; the achievement itself is unlocked only by SetAchievement.</summary>
        public static bool IndicateAchievementProgress(string pchName, uint nCurProgress, uint nMaxProgress) => !SteamStandIn.achieved.Contains(pchName);

        public static bool ResetAllStats(bool bAchievementsToo)
        {
            if (bAchievementsToo) SteamStandIn.achieved.Clear();
            return true;
        }

        public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
        {
            if (!SteamStandIn.boardsByName.TryGetValue(pchLeaderboardName, out var b))
                SteamStandIn.boardsByName[pchLeaderboardName] = b = new SteamLeaderboard_t((ulong)(1000 + SteamStandIn.boardsByName.Count));
            return SteamStandIn.Answer(new LeaderboardFindResult_t { m_hSteamLeaderboard = b, m_bLeaderboardFound = 1 });
        }

        public static int GetLeaderboardEntryCount(SteamLeaderboard_t hSteamLeaderboard) => SteamStandIn.Board(hSteamLeaderboard).Count;

        /// <summary>Keeps the user's best (lowest) score and answers with the user's rank.</summary>
        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            if (!SteamStandIn.boards.TryGetValue(hSteamLeaderboard, out var list)) SteamStandIn.boards[hSteamLeaderboard] = list = new List<SteamStandIn.Entry>();
            var user = SteamStandIn.UserId;
            int previous = list.FindIndex(e => e.user == user);
            bool changed = previous < 0 || nScore < list[previous].score;
            if (changed)
            {
                if (previous >= 0) list.RemoveAt(previous);
                var details = (pScoreDetails ?? new int[0]).Take(Math.Min(cScoreDetailsCount, 64)).ToArray();
                int at = list.FindIndex(e => e.score > nScore);
                list.Insert(at < 0 ? list.Count : at, new SteamStandIn.Entry { user = user, score = nScore, details = details });
            }
            return SteamStandIn.Answer(new LeaderboardScoreUploaded_t { m_bSuccess = 1, m_bScoreChanged = (byte)(changed ? 1 : 0), m_nGlobalRankNew = list.FindIndex(e => e.user == user) + 1 });
        }

        /// <summary>Global: the entries ranked nRangeStart to nRangeEnd (from 1); friends: the user's own entry.</summary>
        public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
        {
            var list = SteamStandIn.Board(hSteamLeaderboard);
            if (eLeaderboardDataRequest == ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends)
                return SteamStandIn.Download(hSteamLeaderboard, list.Where(e => e.user == SteamStandIn.UserId));
            int from = Math.Max(nRangeStart, 1);
            return SteamStandIn.Download(hSteamLeaderboard, list.Skip(from - 1).Take(Math.Max(0, nRangeEnd - from + 1)));
        }

        public static SteamAPICall_t DownloadLeaderboardEntriesForUsers(SteamLeaderboard_t hSteamLeaderboard, CSteamID[] prgUsers, int cUsers)
        {
            var users = prgUsers.Take(cUsers).ToList();
            return SteamStandIn.Download(hSteamLeaderboard, SteamStandIn.Board(hSteamLeaderboard).Where(e => users.Contains(e.user)));
        }

        public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
        {
            pLeaderboardEntry = default(LeaderboardEntry_t);
            if (!SteamStandIn.downloads.TryGetValue(hSteamLeaderboardEntries.m_SteamLeaderboardEntries, out var list) || index < 0 || index >= list.Count) return false;
            var e = list[index];
            int n = pDetails == null ? 0 : Math.Min(Math.Min(cDetailsMax, pDetails.Length), e.details.Length);
            if (n > 0) Array.Copy(e.details, pDetails, n);
            pLeaderboardEntry = new LeaderboardEntry_t { m_steamIDUser = e.user, m_nScore = e.score, m_cDetails = e.details.Length, m_nGlobalRank = e.rank };
            return true;
        }
    }
}

/// <summary>Keeps the Steam API running: made on first use, kept across scenes, runs the callbacks every frame.</summary>
public class SteamManager : MonoBehaviour
{
    static SteamManager instance;

    static SteamManager() { Engine.ResetHooks += () => instance = null; }

    public static bool Initialized
    {
        get
        {
            if (instance == null)
            {
                var go = new GameObject("SteamManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<SteamManager>();
            }
            return true;
        }
    }

    void Update() => Steamworks.SteamAPI.RunCallbacks();
}
