/*
 * Holds one leaderboard score, either built from a downloaded Steam entry with its detail ints
 * decoded into ScoreData, or made locally for display or upload. ReportScore packs the current
 * speedrun data and country code into detail ints. It then uploads with keep-best semantics or, in
 * the non-sending debug mode, feeds a simulated success straight into OnRegisteredNewBestScore.
 * That handler fires the caller's callback and, when the best score changed, passes the entry with
 * its new rank to SteamSocial. CompareTo orders scores by value for SteamLeaderboard's page
 * validation.
 */
using System;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SteamScore : IScore, TGBScore
{
    /// <summary>
    /// Pairs a Steam entry with its detail ints, which LeaderboardEntry_t does not carry itself.
    /// </summary>
    public struct LeaderboardEntryWithDetails
    {
        public LeaderboardEntry_t leaderboardEntry;
        public int[] details;

        public LeaderboardEntryWithDetails(LeaderboardEntry_t _entry, int[] _details)
        {
            leaderboardEntry = _entry;
            details = _details;
        }
    }

    public enum Compare
    {
        Worse = -1,
        Equal = 0,
        Better = 1
    }

    /// <summary>
    /// The entry last built by ReportScore, which later receives its new rank and is passed to
    /// SteamSocial.
    /// </summary>
    private LeaderboardEntryWithDetails leaderboardEntry;

    private SteamSocial _steamSocial;
    private CallResult<LeaderboardScoreUploaded_t> m_LeaderboardScoreUploaded;
    private DateTime _date;
    private string _formattedValue;
    private string _leaderboardID;
    private SteamLeaderboard_t _steamLeaderboard;
    private int _rank;
    private string _userID;
    private long _value;
    private ScoreData _data;
    private Action<bool> _reportScore;

    public SteamScore(SteamSocial steamSocial)
    {
        _steamSocial = steamSocial;
    }

    /// <summary>
    /// Only score, rank, name and detail data come from the entry; date, leaderboard id and
    /// SteamSocial stay unset.
    /// </summary>
    public SteamScore(LeaderboardEntryWithDetails entry)
    {
        _value = (long)entry.leaderboardEntry.m_nScore;
        _formattedValue = _value.ToString();
        _rank = (int)entry.leaderboardEntry.m_nGlobalRank;
        CSteamID steamID = entry.leaderboardEntry.m_steamIDUser;
        // userID holds the display name Steam returns for the entry's user, not the numeric id.
        _userID = SteamFriends.GetFriendPersonaName(steamID);
        // Entries with no detail ints get null data.
        _data = (entry.leaderboardEntry.m_cDetails > 0) ? SerializationHelper.DeserializeInt32<ScoreData>(entry.details) : null;
    }

    public SteamScore(LeaderboardEntryWithDetails entry, string userID) : this(entry)
    {
        // Replaces the looked-up display name with the given string.
        _userID = userID;
    }

    public DateTime date
    {
        get { return _date; }
    }

    public string formattedValue
    {
        get { return _formattedValue; }
    }

    public string leaderboardID
    {
        get { return _leaderboardID; }
        set
        {
            _leaderboardID = value;
            // The same UInt64.Parse rule as SteamLeaderboard.id applies: a non-numeric id throws.
            _steamLeaderboard = new SteamLeaderboard_t(UInt64.Parse(value));
        }
    }

    public int rank
    {
        get { return _rank; }
        set { _rank = value; }
    }
    
    public string userID
    {
        get { return _userID; }
    }

    public long value
    {
        get { return _value; }
        set { _value = value; }
    }

    public ScoreData data
    {
        get { return _data; }
    }

    #region STATIC_METHODS

    public static SteamScore GetDummyScore(string userID, int rank, int value)
    {
        // Builds a score with no SteamSocial and a default date.
        return new SteamScore(null) { _date = new DateTime(), _value = value, _formattedValue = value.ToString(), _rank = rank, _userID = userID };
    }

    #endregion STATIC_METHODS

    public void ReportScore(Action<bool> callback)
    {
        // Refused while SteamSocial reports an upload in progress; the caller gets false at once.
        if (_steamSocial.isInitialized && !_steamSocial.isReportingScore)
        {
            if (m_LeaderboardScoreUploaded == null)
            {
                m_LeaderboardScoreUploaded = new CallResult<LeaderboardScoreUploaded_t>( OnRegisteredNewBestScore );
            }
            
            // Kept for OnRegisteredNewBestScore, which clears it after the call.
            _reportScore = callback;
            
            // Serialize ScoreData
            ScoreData data;
            // Speedrun values are included only when all three links are non-null; otherwise an
            // empty ScoreData is sent, still with the country code.
            if(UnitySingleton<GlobalGameManager>.Instance.CurrentGameData != null && UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentSpeedrunData != null && UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentSpeedrunData.data != null)
            {
                data = new ScoreData( UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentSpeedrunData.data.Values, RankingsMenu.IsHitsLeaderboard(leaderboardID) );
            }
            else 
            {
                data = new ScoreData();
            }
            data.userCountryCode = UnitySingleton<GlobalGameManager>.Instance.userCountryCode;
            int[] scoreDetails = SerializationHelper.SerializeInt32(data, SteamLeaderboard.LEADERBOARDS_DETAILS_COUNT);

            // Keeps a local copy of what is uploaded so the new rank can be attached to it later.
            leaderboardEntry = new LeaderboardEntryWithDetails(new LeaderboardEntry_t { m_cDetails = scoreDetails.Length, m_nScore = (Int32)value, m_steamIDUser = Steamworks.SteamUser.GetSteamID() }, scoreDetails);
            if (Tweakables.instance.debugSettings.speedrunReportMode == DebugSettings.SpeedrunReportMode.SendScore)
            {
                // With KeepBest, Steam may keep an earlier stored score, and m_bScoreChanged
                // reports whether it did.
                SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore( _steamLeaderboard, 
                                                                               ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, 
                                                                               (Int32)value, scoreDetails, SteamLeaderboard.LEADERBOARDS_DETAILS_COUNT);

                m_LeaderboardScoreUploaded.Set(handle);
            } else {
                // The entry built above has no rank set, so its default 0 becomes 1, and the
                // simulated result reports rank 1.
                var bestScore = Mathf.Max( leaderboardEntry.leaderboardEntry.m_nGlobalRank, 1 );

                // Passing bIOFailure as false runs the same success path as a real upload.
                OnRegisteredNewBestScore(new LeaderboardScoreUploaded_t() { m_bScoreChanged = 1, m_bSuccess = 1, m_nGlobalRankNew = bestScore, }, false);
            }
        }
        else
        {
            if (callback != null) { callback (false); }
        }
    }

    private void OnRegisteredNewBestScore( LeaderboardScoreUploaded_t pCallback, bool bIOFailure )
    {
        m_LeaderboardScoreUploaded = null;

        if( !bIOFailure && pCallback.m_bSuccess == 1 )
        {
            // The callback learns of success before the new rank is recorded.
            if (_reportScore != null)
            {
                _reportScore( true );
                _reportScore = null;
            }

            // The rank is stored and NewBestScore is called only when the stored best changed.
            if( pCallback.m_bScoreChanged != 0 )
            {
                Int32 newBestRank = pCallback.m_nGlobalRankNew;
                
                // Assigned through the field path, so the stored struct itself gets the rank
                // rather than a copy.
                leaderboardEntry.leaderboardEntry.m_nGlobalRank = newBestRank;

                _steamSocial.NewBestScore( leaderboardID, leaderboardEntry );
            }
        }
        else
        {
            if (_reportScore != null)
            {
                _reportScore( false );
                _reportScore = null;
            }
        }
    }

    // HELPER METHODS FOR SORTING
    public Compare CompareTo(SteamScore other, string boardID)
    {
        bool speedBoard = RankingsMenu.IsHitsLeaderboard(boardID);
        // A null other counts as Better.
        if (other == null) { return Compare.Better; }

        int compareVal = 0;
        if (speedBoard)
        {
            // The result reads from the other score's side: with this at 50 and other at 80,
            // 80.CompareTo(50) is 1, giving Better.
            compareVal = other.value.CompareTo(this.value);
        }
        else
        {
            compareVal = other.value.CompareTo(this.value);
        }

        // Maps 1 and -1 onto Better and Worse.
        if (compareVal == 1) { return Compare.Better; }
        else if (compareVal == -1) { return Compare.Worse; }
        else { return Compare.Equal; }
    }
}
