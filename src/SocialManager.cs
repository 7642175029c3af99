/*
 * Singleton that builds achievement objects by class name from a data file, installs the social
 * platform, and wraps leaderboard and achievement calls. Leaderboard loads share one leaderboard
 * object and one pending callback, which OnLoadScore hands the result once. Score reports go
 * through a queue so only one is in flight. Game-state transitions become achievement events,
 * including a boss-beaten event sent after a delay.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class SocialManager : UnitySingleton<SocialManager>
{
    /// <summary>
    /// One queued score report, pairing the score with its leaderboard id.
    /// </summary>
    public struct LeaderboardScore
    {
        public long score;
        public string boardID;
        public LeaderboardScore( long score, string boardID )
        {
            this.score = score;
            this.boardID = boardID;
        }
    }
    /// <summary>
    /// Each entry of this file is a dictionary holding the class name under "class" and the
    /// achievement id.
    /// </summary>
    const string achievementsFilePath = "Social/achievements";
    const string ACHIEVEMENT_CLASS_KEY = "class";

    /// <summary>
    /// Keyed by the achievement id from the data; the entry's own key goes to displayKey.
    /// </summary>
    public Dictionary<string, FuriAchievement> achievements;

    [HideInInspector]
    public string currentLeaderboardID = string.Empty;

    private ILeaderboard _leaderboard;
    public bool reportingScore;
    /// <summary>
    /// Reports waiting while another is in flight, sent oldest first.
    /// </summary>
    public List<LeaderboardScore> scoresToReport = new List<LeaderboardScore>();
    /// <summary>
    /// Only one pending load callback exists, so a new load replaces it and only the latest request
    /// gets an answer.
    /// </summary>
    private System.Action<IScore[]> onLoadScoreCallback;

    /// <summary>
    /// Checked before starting or restarting the boss-beaten wait, and set to null when that wait
    /// ends.
    /// </summary>
    private System.Collections.IEnumerator _beatABossCoroutine;

    /// <summary>
    /// Any value other than NONE is returned by GetBernardDLCState in place of the platform query.
    /// </summary>
    public DLCState debugFakeState;

    public static int MinRange { get { return 1; } }
    public static int GlobalRankingPageSize { get { return 30; } }
    public static int FriendsRankingPageSize { get { return 101; } }

    /// <summary>
    /// Global scope pages hold 30 entries and every other scope 101.
    /// </summary>
    public static int RankingPageSize( UserScope scope )
    {
        return scope == UserScope.Global ? GlobalRankingPageSize : FriendsRankingPageSize;
    }

    /// <summary>
    /// Null when Social.Active does not implement ISocialPlatformExt, because of the as cast.
    /// </summary>
    public ISocialPlatformExt Active { get { return Social.Active as ISocialPlatformExt; } }

    public override void Init()
    {
        base.Init();

        achievements = new Dictionary<string, FuriAchievement>();

        Dictionary<string, object> achievementsDict = Helper.LoadDictionaryFromFile( achievementsFilePath );
        foreach( KeyValuePair<string, object> pair in achievementsDict )
        {
            Dictionary<string, object> achievementData = ( Dictionary<string, object> ) pair.Value;
            string achievementClassName = ( string ) achievementData[ ACHIEVEMENT_CLASS_KEY ];

            // Entries whose class name does not resolve, or whose id is empty, are skipped without
            // a message.
            System.Type achievementType = System.Type.GetType( achievementClassName );
            string ssID = ( string ) achievementData[ FuriAchievement.ACHIEVEMENT_ID_KEY ];
            if( achievementType != null && !string.IsNullOrEmpty( ssID ) )
            {
                object[] achievementConstructorParams = { achievementData };
                // The type must have a constructor taking the entry dictionary; a type that is not
                // a FuriAchievement gives null here, and the next line then throws.
                FuriAchievement newAchievement = System.Activator.CreateInstance( achievementType, achievementConstructorParams ) as FuriAchievement;
                newAchievement.displayKey = pair.Key;
                // A duplicate id makes Dictionary.Add throw ArgumentException and stops loading
                // the remaining entries.
                achievements.Add( ssID, newAchievement );
            }
        }

        // With the disable flag set, Social.Active keeps its current platform and Update skips the
        // per-frame call.
        if( !Tweakables.instance.debugSettings.disableSteam )
        {
            Social.Active = new SteamSocial();
        }

        // Created after the platform is chosen, so the leaderboard comes from the active platform.
        _leaderboard = Social.Active.CreateLeaderboard();
        GameEventManager.OnChangeGameState += OnChangeGameState;
        GameEventManager.OnChangeScene += OnChangeScene;

        reportingScore = false;
    }

    void OnDestroy()
    {
        GameEventManager.OnChangeGameState -= OnChangeGameState;
        GameEventManager.OnChangeScene -= OnChangeScene;
    }

    void Update()
    {
        if(!Tweakables.instance.debugSettings.disableSteam)
        {
            // Active must be non-null here, or this throws every frame.
            Active.Update();
        }
    }

    /// <summary>
    /// TOP loads one page from rank 1. Otherwise the page starts four ranks above the player's best
    /// known rank, read first from the platform's best scores and then from the local user score.
    /// If neither is known, no request is made.
    /// </summary>
    public void LoadScoresWithCurrentID( System.Action<IScore[]> callback, UserScope userScope, RankRange rankRange, bool lookForPlayer )
    {
        if( !string.IsNullOrEmpty( currentLeaderboardID ) )
        {
            Range range;
            if( rankRange == RankRange.TOP )
            {
                range = new Range( MinRange, SocialManager.RankingPageSize( userScope ) );
            }
            else
            {
                if( Social.Active is SteamSocial && ( Social.Active as SteamSocial ).bestScores.ContainsKey( currentLeaderboardID ) )
                {
                    SteamScore.LeaderboardEntryWithDetails bestScore = ( Social.Active as SteamSocial ).bestScores[ currentLeaderboardID ];
                    // Example: a best rank of 12 starts the range at 8 with 30 entries, while rank
                    // 3 clamps to a start of 1.
                    int startRank = Mathf.Max( bestScore.leaderboardEntry.m_nGlobalRank - 4, MinRange );
                    range = new Range( startRank, SocialManager.GlobalRankingPageSize );
                }
                else if( _leaderboard.localUserScore != null )
                {
                    int startRank = Mathf.Max( _leaderboard.localUserScore.rank - 4, MinRange );
                    // Uses the global page size whatever the scope.
                    range = new Range( startRank, SocialManager.GlobalRankingPageSize );
                }
                else
                {
                    // Leaderboard not ready yet, we don't do the request.
                    return;
                }
            }

            LoadScores( currentLeaderboardID, callback, userScope, range, lookForPlayer );
        }
    }

    public void LoadScoresWithCurrentID( System.Action<IScore[]> callback, UserScope userScope, Range range, bool lookForPlayer )
    {
        if( !string.IsNullOrEmpty( currentLeaderboardID ) )
        {
            LoadScores( currentLeaderboardID, callback, userScope, range, lookForPlayer );
        }
    }

    public void LoadOwnScoreWithCurrentID( System.Action<IScore[]> callback )
    {
        if( !string.IsNullOrEmpty( currentLeaderboardID ) )
        {
            LoadOwnScore( currentLeaderboardID, callback );
        }
    }

    /// <summary>
    /// Goes through the static Social API and bypasses the shared leaderboard and pending callback.
    /// </summary>
    public void LoadScores( string leaderboardID, System.Action<IScore[]> callback )
    {
        Social.LoadScores( leaderboardID, callback );
    }

    public void LoadScores( string leaderboardID, System.Action<IScore[]> callback, UserScope userScope, Range range, bool lookForPlayer )
    {
        _leaderboard.id = leaderboardID;
        _leaderboard.userScope = userScope;
        _leaderboard.range = range;
        // Overwrites any pending callback, so an earlier request still in flight will answer this
        // one's caller.
        onLoadScoreCallback = callback;
        Social.Active.LoadScores( _leaderboard, OnLoadScore );
    }


    void OnChangeScene()
    {
        // Results that arrive after a scene change go nowhere.
        onLoadScoreCallback = null;
    }

    void OnLoadScore( bool success )
    {
        if( onLoadScoreCallback != null )
        {
            // Cleared first so each request answers once, and a load started from the callback
            // keeps its own.
            System.Action<IScore[]> callback = onLoadScoreCallback;
            onLoadScoreCallback = null;
            if( success )
                callback( _leaderboard.scores );
            else
                callback( null );
        }
    }

    /// <summary>
    /// Assumes the platform is SteamSocial and the leaderboard a SteamLeaderboard; otherwise the as
    /// casts give null and the call throws.
    /// </summary>
    public void LoadOwnScore( string leaderboardID, System.Action<IScore[]> callback)
    {
        _leaderboard.id = leaderboardID;
        onLoadScoreCallback = callback;
        ( Social.Active as SteamSocial ).LoadOwnScore( _leaderboard as SteamLeaderboard, OnLoadScore);
    }

    public void LoadScoresFriends( string leaderboardID, System.Action<IScore[]> callback )
    {
        _leaderboard.id = leaderboardID;
        // The FriendsOnly scope stays on the shared leaderboard for later loads that do not set a
        // scope.
        _leaderboard.userScope = UserScope.FriendsOnly;
        onLoadScoreCallback = callback;
        Social.Active.LoadScores( _leaderboard, OnLoadScore );
    }

    public void ReportScore( long score, string board, System.Action<bool> callback )
    {
        Social.ReportScore( score, board, callback );
    }

    /// <summary>
    /// Asynchronously reports a score
    /// </summary>
    public void AsyncReportScore( long score, string boardID )
    {
        // Example: three calls in a row send the first at once and queue the other two, which are
        // then sent in order as each report returns.
        if( reportingScore || scoresToReport.Count > 0 )
        {
            scoresToReport.Add( new LeaderboardScore( score, boardID ) );
        }
        else
        {
            reportingScore = true;
            ReportScore( score, boardID, OnAsyncScoreReported );
        }
    }

    void OnAsyncScoreReported( bool success )
    {
        // A failed report drops every queued report and raises the failure event once.
        if( !success )
        {
            scoresToReport.Clear();
            reportingScore = false;
            GameEventManager.ReportScoreFailed();
            return;
        }

        if( scoresToReport.Count > 0 )
        {
            // Sends the oldest queued score, then removes it; the success event is raised only
            // after the queue empties.
            ReportScore( scoresToReport[0].score, scoresToReport[0].boardID, OnAsyncScoreReported );
            scoresToReport.RemoveAt( 0 );
            reportingScore = true;
        }
        else
        {
            reportingScore = false;
            GameEventManager.ReportScoreSuccess();
        }
    }

    //for initial loading screen of turbo mode
    public bool LocalUserScoreReceived()
    {
        return _leaderboard != null && _leaderboard.localUserScore != null;
    }

    public bool LocalUserScoreAvailable()
    {
        // A local score with rank 0 counts as received but not available.
        return _leaderboard != null && _leaderboard.localUserScore != null && _leaderboard.localUserScore.rank != 0;
    }

    public float GetTimeMultiplierForSeconds()
    {
        return 0.001f;
    }

    public void ReportAchievement( string achievementID, double progress, System.Action<bool> callback )
    {
        Social.ReportProgress( achievementID, progress, callback );
    }

    //Additional achievement events go here 

    private void OnChangeGameState( GameState previous, GameState current )
    {
        // Leaving the voice cutscene takes priority in the else chain, so at most one of the first
        // three events fires per transition. The Outro and PostCombatPath checks below run
        // independently of that chain.
        if( previous == GameState.FreeWorldCutsceneVoice )
        {
            GameEventManager.AchievementEvent( AchievementEvent.EAchievementEvent.MeetVoiceFreeWorld );
        }

        else if( current == GameState.EndGameRanking )
        {
            if( previous == GameState.MothershipCutsceneInvasion )
            {
                GameEventManager.AchievementEvent( AchievementEvent.EAchievementEvent.EndingInvasion );
            }
            else if( previous == GameState.Outro )
            {
                GameEventManager.AchievementEvent( AchievementEvent.EAchievementEvent.EndingDefense );
            }
        }

        else if( current == GameState.WingEndingCutscene )
        {
            GameEventManager.AchievementEvent( AchievementEvent.EAchievementEvent.EndingWing );
        }

        if(current == GameState.Outro)
        {
            if(_beatABossCoroutine == null)
            {
                // Entering Outro starts the boss-beaten wait unless the field marks one as already
                // running.
                StartCoroutine(WaitForBeatABoss());
            }
        }

        if(current == GameState.PostCombatPath)
        {
            // Entering PostCombatPath restarts the wait only while the field is non-null.
            if( _beatABossCoroutine != null )
            {
                StopCoroutine(_beatABossCoroutine);
                StartCoroutine(WaitForBeatABoss());
            }
        }
    }

    //Beat a Boss achievement wait
    private System.Collections.IEnumerator WaitForBeatABoss()
    {
        // Waits two seconds through CoroutineUtil.WaitForRealSeconds, then sends BeatABoss
        // whatever the game state is by then.
        yield return StartCoroutine( CoroutineUtil.WaitForRealSeconds( 2f ) );
        GameEventManager.AchievementEvent( AchievementEvent.EAchievementEvent.BeatABoss );
        _beatABossCoroutine = null;
    }

    public DLCState GetBernardDLCState()
    {
        // Any debug state other than NONE overrides the platform query.
        if( debugFakeState != DLCState.NONE )
            return debugFakeState;

        // Installed takes priority over available, and a null platform yields UNAVAILABLE.
        if( Active != null && Active.IsOneMoreFightInstalled() )
        {
            return DLCState.INSTALLED;
        }
        else if( Active != null && Active.IsOneMoreFightAvailable() )
        {
            return DLCState.AVAILABLE;
        }
        else
        {
            return DLCState.UNAVAILABLE;
        }
    }

    public bool IsStoreAvailable()
    {
        // The direct cast throws InvalidCastException when the platform is not SteamSocial; a null
        // platform gives false.
        SteamSocial socialManager = ( SteamSocial ) UnitySingleton<SocialManager>.Instance.Active;

        if( socialManager != null )
        {
            return socialManager.CanShowStoreOverlay();
        }
        else
        {
            return false;
        }
    }

    public override bool IsDontDestroyOnLoad()
    {
        // Tells the UnitySingleton base to keep this object across scene loads.
        return true;
    }
}
