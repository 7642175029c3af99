/*
 * Loads a page of Steam leaderboard entries for a board id and range, then works to make the local
 * player's entry part of what is shown. LoadScores asks Steam for the range, and OnGotRankList
 * fills the score array. If the player's own score is not yet cached, OnGotRankList chains a
 * request handled by OnGotOwnRank. Either path can end in ValidateScores, which asks SteamSocial
 * whether the page is acceptable; if not, it shifts the range or sets forcePlayerInsert and calls
 * LoadScores again. The caller's callback is carried across these requests and fired through
 * LoadScoresCallback, which also resets the search flags.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Steamworks;

public class SteamLeaderboard : ILeaderboard
{
    /// <summary>
    /// Number of detail ints read per downloaded entry; SteamScore uses the same count when it
    /// serializes an upload.
    /// </summary>
    public const int LEADERBOARDS_DETAILS_COUNT = 40;

    /// <summary>
    /// Records which way ValidateScores last shifted the range, so one search moves only one way; a
    /// need to go the other way sets forcePlayerInsert instead.
    /// </summary>
    public enum RangeDirection
    {
        None = 0,
        ToBetter,
        ToWorse
    }

    private SteamSocial _steamSocial;
    private CallResult<LeaderboardScoresDownloaded_t> m_LeaderboardScoresDownloaded;
    private CallResult<LeaderboardScoresDownloaded_t> m_LeaderboardOwnScoreDownloaded;
    private string _id;
    private SteamLeaderboard_t _steamLeaderboard;
    private SteamScore _localUserScore;
    private uint _maxRange;
    private Range _range;
    private SteamScore[] _scores;

    public TimeScope _timeScope;
    public string _title;
    private UserScope _userScope;

    private bool _lookForPlayer;
    private bool _forcePlayerInsert;
    private bool _validateScores;
    private RangeDirection _rangeDirection;

    /// <summary>
    /// The caller's completion handler, kept across the chain of Steam requests until
    /// LoadScoresCallback fires it or a reload hands it on.
    /// </summary>
    private Action<bool> loadScoresCallback;

    public SteamLeaderboard(SteamSocial steamSocial)
    {
        _steamSocial = steamSocial;
        ResetLocalParams();
    }

    public string id
    {
        get { return _id; }
        // The id must be a decimal unsigned 64-bit number, as UInt64.Parse throws otherwise.
        // Switching to a different board drops the cached own score, so the next load fetches it
        // again for that board.
        set
        {
            if (_id != value) { _localUserScore = null; }
            _id = value;
            _steamLeaderboard = new SteamLeaderboard_t(UInt64.Parse(value));
        }
    }

    public bool loading
    {
        get { return _steamSocial.isLoadingLeaderboards; }
    }

    public bool reporting
    {
        get { return _steamSocial.isReportingScore; }
    }

    public IScore localUserScore
    {
        get
        {
            return _localUserScore;
        }
    }

    public uint maxRange
    {
        get { return _maxRange; }
    }

    public Range range
    {
        get { return _range; }
        set { _range = value; }
    }

    public IScore[] scores
    {
        get { return _scores; }
    }

    public TimeScope timeScope
    {
        get { return _timeScope; }
        set { _timeScope = value; }
    }

    public string title
    {
        get { return _title; }
    }

    public UserScope userScope
    {
        get { return _userScope; }
        set { _userScope = value; }
    }

    public bool lookForPlayer
    {
        get { return _lookForPlayer; }
        set { _lookForPlayer = value; }
    }

    public bool forcePlayerInsert
    {
        get { return _forcePlayerInsert; }
        set { _forcePlayerInsert = value; }
    }
    
    public bool validateScores
    {
        get { return _validateScores; }
        set { _validateScores = value; }
    }

    public RangeDirection rangeDirection
    {
        get { return _rangeDirection; }
        set { _rangeDirection = value; }
    }

    #region CONSTRUCTOR_DESTRUCTOR

    ~SteamLeaderboard()
    {
    }

    #endregion CONSTRUCTOR_DESTRUCTOR

    public void LoadScores(Action<bool> callback)
    {
        // While SteamSocial reports a leaderboard load in progress, the request is refused: the
        // caller gets false at once and nothing is stored.
        if (_steamSocial.isInitialized && !loading)
        {
            // Save callback for when the leaderboard is loaded
            loadScoresCallback = callback;

            // OnGotRankList clears this CallResult, so a fresh one is made per request; if one
            // still exists, it is reused and Set gives it the new handle.
            if (m_LeaderboardScoresDownloaded == null)
            {
                m_LeaderboardScoresDownloaded = new CallResult<LeaderboardScoresDownloaded_t>(OnGotRankList);
            }

            // Any scope other than Global, FriendsOnly included, asks Steam for friends entries.
            ELeaderboardDataRequest dataRequests = (userScope == UserScope.Global) ? ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal : ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends;
            // The range end is from + count, so from 11 with count 20 requests entries 11 to 31.
            SteamAPICall_t handle = SteamUserStats.DownloadLeaderboardEntries(_steamLeaderboard, dataRequests,
                                                                              range.from, range.from+range.count);
            m_LeaderboardScoresDownloaded.Set(handle);
        }
        else
        {
            if (callback != null) { callback(false); }
        }
    }

    public void LoadOwnScore(Action<bool> callback)
    {
        if (_steamSocial.isInitialized && !loading)
        {
            // Save callback for when the leaderboard is loaded
            loadScoresCallback = callback;

            if (m_LeaderboardOwnScoreDownloaded == null)
            {
                m_LeaderboardOwnScoreDownloaded = new CallResult<LeaderboardScoresDownloaded_t>(OnGotOwnRank);
            }
            
            // Requests only the local Steam user's entry on this board; OnGotOwnRank handles the
            // answer.
            SteamAPICall_t handle = SteamUserStats.DownloadLeaderboardEntriesForUsers( _steamLeaderboard, new CSteamID[]{Steamworks.SteamUser.GetSteamID()}, 1 );
            m_LeaderboardOwnScoreDownloaded.Set(handle);
        }
        else
        {
            if (callback != null) { callback(false); }
        }
    }

    private void OnGotRankList(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        // Cleared first so the next LoadScores builds a new CallResult.
        m_LeaderboardScoresDownloaded = null;

        // A result for a different board handle counts as a failure, for example after id changed
        // while the request was pending.
        if (!bIOFailure && pCallback.m_hSteamLeaderboard == _steamLeaderboard)
        {
            _scores = new SteamScore[pCallback.m_cEntryCount];
            for(int i=0; i<pCallback.m_cEntryCount; ++i)
            {
                LeaderboardEntry_t leaderboardEntry;
                int[] details = new int[LEADERBOARDS_DETAILS_COUNT];
                SteamUserStats.GetDownloadedLeaderboardEntry(pCallback.m_hSteamLeaderboardEntries, i, out leaderboardEntry, details, LEADERBOARDS_DETAILS_COUNT);
                scores[i] = new SteamScore(new SteamScore.LeaderboardEntryWithDetails(leaderboardEntry, details));
            }
            // The board's total entry count, which later caps how far ValidateScores shifts toward
            // worse ranks.
            _maxRange = (uint)SteamUserStats.GetLeaderboardEntryCount(_steamLeaderboard);

            // Without a cached own score, validation waits for it; setting validateScores makes
            // OnGotOwnRank go on into ValidateScores instead of finishing.
            if (_localUserScore == null)
            {
                validateScores = true;
                if (m_LeaderboardOwnScoreDownloaded == null)
                {
                    m_LeaderboardOwnScoreDownloaded = new CallResult<LeaderboardScoresDownloaded_t>(OnGotOwnRank);
                }
                SteamAPICall_t handle = SteamUserStats.DownloadLeaderboardEntriesForUsers( _steamLeaderboard, new CSteamID[]{Steamworks.SteamUser.GetSteamID()}, 1 );
                m_LeaderboardOwnScoreDownloaded.Set(handle);
            }
            else
            {
                ValidateScores();
            }
        }
        else
        {
            // Failure fires the stored callback with false and resets the search flags.
            LoadScoresCallback(false);
        }
    }

    private void OnGotOwnRank(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        // Cleared first so the next own-score request builds a new CallResult.
        m_LeaderboardOwnScoreDownloaded = null;

        if (!bIOFailure && pCallback.m_hSteamLeaderboard == _steamLeaderboard)
        {
            // An empty result keeps any earlier own score, which stays null if the player has no
            // entry.
            if (pCallback.m_cEntryCount > 0)
            {
                LeaderboardEntry_t leaderboardEntry;
                int[] details = new int[LEADERBOARDS_DETAILS_COUNT];

                SteamUserStats.GetDownloadedLeaderboardEntry(pCallback.m_hSteamLeaderboardEntries, 0, out leaderboardEntry, details, LEADERBOARDS_DETAILS_COUNT);
                _localUserScore = new SteamScore(new SteamScore.LeaderboardEntryWithDetails(leaderboardEntry, details));
            }

            // Only the chained call from OnGotRankList sets validateScores, so a plain
            // LoadOwnScore finishes here with true.
            if (_scores != null && validateScores)
            {
                ValidateScores();
            }
            else
            {
                LoadScoresCallback(true);    
            }
        }
        else
        {
            LoadScoresCallback(false);
        }
    }

    private void ValidateScores()
    {
        SteamScore missingScore;
        // SteamSocial.ValidateScores may edit the score array and reports through missingScore the
        // entry to weigh against the player; a false result means the page must be reloaded.
        bool loadScores = !_steamSocial.ValidateScores(this.id, ref _scores, IsTopOfBoard(this.range, this.userScope), IsBotOfBoard(scores.Length, this.userScope), this.lookForPlayer, this.userScope, out missingScore, forcePlayerInsert);
        if (loadScores)
        {
            // Worse means the local value is lower than missingScore's (local 40 against 70), so
            // the window moves toward the top. A null local score counts as Better and sends the
            // search toward the bottom.
            if (missingScore.CompareTo(_localUserScore, this.id) == SteamScore.Compare.Worse)
            {
                if (!IsTopOfBoard(this.range, this.userScope) && (rangeDirection == RangeDirection.None || rangeDirection == RangeDirection.ToBetter))
                {
                    rangeDirection = RangeDirection.ToBetter;
                    // Moves up 30 ranks but not past MinRange, so from 100 becomes 70.
                    int from = Mathf.Max(this.range.from - 30, SocialManager.MinRange);
                    range = new Range(from, this.range.count);
                }
                else
                {
                    // When already at the top, or when the search has been moving toward worse
                    // ranks, the player is inserted instead of searching further.
                    forcePlayerInsert = true;
                }
            }
            else
            {
                if (!IsBotOfBoard(scores.Length, this.userScope) && (rangeDirection == RangeDirection.None || rangeDirection == RangeDirection.ToWorse))
                {
                    rangeDirection = RangeDirection.ToWorse;
                    // Moves down 30 ranks, but no further than 20 below the board's size and never
                    // below MinRange. With from 100 and maxRange 115, this gives min(130, 95) =
                    // 95.
                    int from = Mathf.Min(this.range.from + 30, (int)_maxRange - 20);
                    from = Mathf.Max(from, SocialManager.MinRange);
                    range = new Range(from, this.range.count);
                }
                else
                {
                    forcePlayerInsert = true;
                }
            }
            // The field is cleared before calling LoadScores, which either stores the callback
            // again for its new request or calls it with false at once. The flags set above carry
            // into the reload because ResetLocalParams does not run here.
            Action<bool> tempCallback = loadScoresCallback;
            this.loadScoresCallback = null;
            LoadScores(tempCallback);
            return;
        }
        else
        {
            // The page is accepted as is.
            LoadScoresCallback(true);
        }
    }

    public void SetUserFilter( string[] userIDs )
    {
    }
    
    // HELPERS METHODS

    private static bool IsTopOfBoard(Range range, UserScope userScope)
    {
        // A window counts as the top when it starts at MinRange, and every FriendsOnly request
        // counts as the top.
        return (range.from == SocialManager.MinRange || userScope == UserScope.FriendsOnly);
    }

    private static bool IsBotOfBoard(int arrayLength, UserScope userScope)
    {
        // A result shorter than a full page counts as the bottom: fewer than 30 entries for
        // Global, fewer than 101 otherwise. For example, 25 global entries is the bottom.
        int max = userScope == UserScope.Global ? 30 : 101;
        return (arrayLength < max);
    }

    private void ResetLocalParams()
    {
        // Restores the search flags to their defaults; this runs at every completion, so the next
        // LoadScores starts a fresh search.
        validateScores = false;
        lookForPlayer = false;
        forcePlayerInsert = false;
        rangeDirection = RangeDirection.None;
    }

    private void LoadScoresCallback(bool succeeded)
    {
        // The reset runs before the callback, so flags the callback sets for its next load are not
        // cleared afterward.
        ResetLocalParams();
        
        // The field is cleared before invoking, so the callback can start a new load that stores
        // its own callback.
        Action<bool> callback = loadScoresCallback;
        loadScoresCallback = null;
        if (callback != null)
        {
            callback(succeeded);
        }
    }
}
