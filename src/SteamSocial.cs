/*
 * Adapts Steamworks stats, achievements, DLC queries and leaderboards to Unity's ISocialPlatform
 * interface. Update must be called repeatedly: once Steam is initialized, it registers stats
 * callbacks, reads DLC availability, requests the current stats and starts a two-step
 * leaderboard-handle lookup, and later it stores stats that ReportProgress flagged. The lookup
 * chains two asynchronous finds and writes each handle into the Tweakables settings. ReportScore
 * parks one pending report while the lookup runs and replays it when both handles are known.
 * ValidateScores merges the cached best scores in bestScores into downloaded score arrays and
 * adjusts ranks.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;
using Steamworks;

/// <summary>
/// Steam Social Class
/// Steam adaptation of the Social Interface
/// </summary>
public class SteamSocial : ISocialPlatform, ISocialPlatformExt
{
	/// <summary>
	/// Set in Update from the running app's ID and compared with the game ID in the stats
	/// callbacks, so results for other games are dropped.
	/// </summary>
	private CGameID m_GameID;
	/// <summary>
	/// The three callback handles double as a setup flag: Update's setup block runs only while all
	/// three are null.
	/// </summary>
	private Callback<UserStatsReceived_t> m_UserStatsReceived;
	private Callback<UserStatsStored_t> m_UserStatsStored;
	private Callback<UserAchievementStored_t> m_UserAchievementStored;

    /// <summary>
    /// Reassigned for each step of the leaderboard lookup and cleared when the lookup ends, so it
    /// only holds the find in flight.
    /// </summary>
    private CallResult<LeaderboardFindResult_t> LeaderboardFindResult;

    /// <summary>
    /// didRequestStats becomes true only when RequestCurrentStats returns true, and a failed stats
    /// callback resets it so Update asks again. didReceiveStats gates the storing step.
    /// ReportProgress raises shouldStoreStats, and it clears once StoreStats succeeds.
    /// </summary>
    private bool didRequestStats;
    private bool didReceiveStats;
    private bool shouldStoreStats;

    AppId_t oneMoreFightDlcId = new AppId_t(567810);
    /// <summary>
    /// The Available values come from the DLC scan in Update's setup block and stay false until
    /// that scan runs. The Installed checks query Steam on every call instead.
    /// </summary>
    public bool IsOneMoreFightAvailable() { return isOneMoreFightAvailable; }
    public bool IsSoundtrackDlcAvailable() { return isSoundtrackDlcAvailable; }
    public bool IsOneMoreFightInstalled() { return SteamApps.BIsDlcInstalled(oneMoreFightDlcId); }
    public bool IsSoundtrackDlcInstalled() { return SteamApps.BIsDlcInstalled(soundtrackDlcId); }
    bool isOneMoreFightAvailable = false;

    AppId_t soundtrackDlcId = new AppId_t(497690);
    bool isSoundtrackDlcAvailable = false;

    public bool CanShowStoreOverlay()
    {
        return SteamUtils.IsOverlayEnabled();
    }

    public void ShowOneMoreFightInStoreOverlay(EOverlayToStoreFlag flag)
    {
        SteamFriends.ActivateGameOverlayToStore(oneMoreFightDlcId, flag);
    }

    public void ShowSoundtrackDlcInStoreOverlay(EOverlayToStoreFlag flag)
    {
        SteamFriends.ActivateGameOverlayToStore(soundtrackDlcId, flag);
    }

    /// <summary>
    /// Holds the cached best entry for each board ID. NewBestScore fills it, TryToInsertLocalScore
    /// rewrites it when Global ranks shift, and ValidateScores removes an entry once the downloaded
    /// copy equals it.
    /// </summary>
    public Dictionary<string, SteamScore.LeaderboardEntryWithDetails> bestScores = new Dictionary<string, SteamScore.LeaderboardEntryWithDetails>();

    public void Update()
    {
        // if steam is not initialized then return
        if (!SteamManager.Initialized)
            return;
    
        // Check for our GameID and create our variables
        if (m_UserStatsReceived == null && m_UserStatsStored == null && m_UserAchievementStored == null) {
			m_GameID = new CGameID(SteamUtils.GetAppID());
			m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
			m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
			m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

            // Flags the leaderboard lookup so that the request block below starts it during this
            // same call.
            _shouldLoadLeaderboardsIds = true;

            // Walks every DLC Steam reports for this app, and only the two known IDs update
            // fields. A failed index lookup is logged and the scan moves on to the next index.
            int cCheck = SteamApps.GetDLCCount();
            AppId_t dlcAppId;
            bool isAvailable;
            string dlcName;

            for (int i = 0; i < cCheck; ++i)
            {
                if (SteamApps.BGetDLCDataByIndex(i, out dlcAppId, out isAvailable, out dlcName, 256))
                {
                    if (dlcAppId == oneMoreFightDlcId)
                    {
                        isOneMoreFightAvailable = isAvailable;
                    }
                    else if (dlcAppId == soundtrackDlcId)
                    {
                        isSoundtrackDlcAvailable = isAvailable;
                    }
                }
                else
                {
                    Debug.LogError("Couldn't find dlc with index " + i);
                }
            }
        }
    
        // If we haven't done the request stats call yet, do it now!
        if (!didRequestStats)
        {
            // go and request our current stats for this user.
            // Response will be OnUserStatsReceived
            if (SteamUserStats.RequestCurrentStats())
                didRequestStats = true;

            // This block repeats on each Update until the stats request succeeds.
            // LoadLeaderboardsIds clears the should-load flag, so it starts the lookup only once
            // here, while the country code is rewritten each time.
            if (_shouldLoadLeaderboardsIds)
                LoadLeaderboardsIds();

            // Stores Steam's IP-based country code in lower case, e.g. "US" becomes "us".
            UnitySingleton<GlobalGameManager>.Instance.userCountryCode = SteamUtils.GetIPCountry().ToLower();
        }
    
        // if we dont have our stats then return
        if (!didReceiveStats)
            return;
    
        // Store stats if we should
        if (shouldStoreStats)
            // Store our stats in Steam, we need to know if we errored.
            shouldStoreStats = !SteamUserStats.StoreStats();
    }

    /// <summary>
    /// The loading flag is true while a find is in flight. The should-load flag marks a lookup
    /// still owed; it is set at setup and again after a failed lookup, so a later ReportScore
    /// retries.
    /// </summary>
    bool _isLoadingLeaderbarodsIds = false;
    bool _shouldLoadLeaderboardsIds = false;

    /// <summary>
    /// Starts the chain only if no lookup is running: it clears the owed flag, marks loading, and
    /// issues the find for the clear-time board, with OnFuriClearTimeLeaderboardFound receiving the
    /// result.
    /// </summary>
    void LoadLeaderboardsIds()
    {
        if (!_isLoadingLeaderbarodsIds)
        {
            _shouldLoadLeaderboardsIds = false;
            _isLoadingLeaderbarodsIds = true;

            LeaderboardFindResult = CallResult<LeaderboardFindResult_t>.Create(OnFuriClearTimeLeaderboardFound);
            var handle = SteamUserStats.FindLeaderboard(Tweakables.instance.unitySocialSettings.steamFuriClearTimeBoardName);

            LeaderboardFindResult.Set(handle);
        }
    }

    /// <summary>
    /// First step. On success it stores the handle as a decimal string and chains the find for the
    /// hits board. A missing board or an I/O failure ends the lookup as failed without ever looking
    /// up the hits board.
    /// </summary>
    void OnFuriClearTimeLeaderboardFound(LeaderboardFindResult_t pCallback, bool bIOFailure)
    {

        if (pCallback.m_bLeaderboardFound != 0 && !bIOFailure)
        {
            Tweakables.instance.unitySocialSettings.steam.furiClearTimeBoardID = pCallback.m_hSteamLeaderboard.m_SteamLeaderboard.ToString();

            LeaderboardFindResult = CallResult<LeaderboardFindResult_t>.Create(OnFuriHitsLeaderboardFound);
            var handle = SteamUserStats.FindLeaderboard(Tweakables.instance.unitySocialSettings.steamFuriHitsBoardName);
            LeaderboardFindResult.Set(handle);
        }
        else
        {
            EndedLookingForLeaderboardsIds(false);
        }
    }

    /// <summary>
    /// This step is reached only after the clear-time board was found, so success here means both
    /// handles are stored.
    /// </summary>
    void OnFuriHitsLeaderboardFound(LeaderboardFindResult_t pCallback, bool bIOFailure)
    {
        if (pCallback.m_bLeaderboardFound != 0 && !bIOFailure)
        {
            Tweakables.instance.unitySocialSettings.steam.furiHitsBoardID = pCallback.m_hSteamLeaderboard.m_SteamLeaderboard.ToString();
            EndedLookingForLeaderboardsIds(true);
        }
        else
        {
            EndedLookingForLeaderboardsIds(false);
        }
    }

    /// <summary>
    /// Resets the lookup state, leaving a retry owed on failure, then settles any parked report. On
    /// success the report is replayed through ReportScore, which now passes the loading check; on
    /// failure its callback gets false. The field is cleared before the call, so a report made from
    /// inside the callback can park again.
    /// </summary>
    void EndedLookingForLeaderboardsIds(bool success)
    {
        LeaderboardFindResult = null;
        _isLoadingLeaderbarodsIds = false;
        _shouldLoadLeaderboardsIds = !success;

        if (waitingReportCallback != null)
        {
            var callback = waitingReportCallback;
            waitingReportCallback = null;

            if (success)
            {
                ReportScore(waitingReportScore, waitingReportBoard, callback);
            }
            else
            {
                callback(false);
            }
        }
    }

    /// <summary>
    /// TryToRemovePlayerScore returns these values to tell ValidateScores whether the cached best
    /// score still needs inserting.
    /// </summary>
    public enum ScoreResultType { PlayerNotFound = -1, PlayerFound = 0, PlayerFoundAndUpToDate = 1 };
    
    public void LoadScores(ILeaderboard board, Action<bool> callback)
	{
		board.LoadScores(callback);
	}

	/// <summary>
	/// Builds a throwaway SteamLeaderboard for the ID and hands the callback its scores on success
	/// or null on failure. A null callback is skipped.
	/// </summary>
	public void LoadScores(string board, Action<IScore[]> callback)
	{
		SteamLeaderboard steamLeaderboard = new SteamLeaderboard(this);
		steamLeaderboard.id = board;
        steamLeaderboard.LoadScores((bool b) =>
		{
			if (callback != null)
			{
				if (b)
				{
					callback(steamLeaderboard.scores);
				}
				else
				{
					callback(null);
				}
			}
		});
	}

	public void LoadOwnScore(SteamLeaderboard board, Action<bool> callback)
	{
		board.LoadOwnScore(callback);
	}

	/// <summary>
	/// Returns false only when the cached score could not be placed, lookForPlayer is set and the
	/// scope is Global. Every other path, including having no cached entry, returns true. The
	/// method may replace scores with a new array, and localScore stays null unless an insert was
	/// attempted.
	/// </summary>
	public bool ValidateScores(string boardID, ref SteamScore[] scores, bool topOfBoard, bool botOfBoard, bool lookForPlayer, UserScope userScope, out SteamScore localScore, bool forcePlayerInsert)
	{
		localScore = null;

		SteamScore.LeaderboardEntryWithDetails localRank;
        bool leaderboardLookupInsert = true;
        bool foundPlayer = bestScores.TryGetValue(boardID, out localRank);

        if (foundPlayer == false)
        {
            // doesn't need insert
        }
        else
        {
            // Takes the player's downloaded entry out first, so the cached entry can take its
            // place without appearing twice.
            ScoreResultType scorePostProcessorResultType = TryToRemovePlayerScore(boardID, ref scores, localRank);

            if (scorePostProcessorResultType == ScoreResultType.PlayerFoundAndUpToDate)
            {
                // doesn't need insert
                bestScores.Remove(boardID); // best score found in server is same as the one cached locally - then remove cache
            }
            else
            {
                leaderboardLookupInsert = TryToInsertLocalScore(boardID, ref scores, localRank, out localScore, topOfBoard, botOfBoard, userScope, forcePlayerInsert, ref bestScores);

                if (lookForPlayer && userScope == UserScope.Global && !leaderboardLookupInsert)
                {
                    return false;
                }
            }
        }

		return true;
	}

	/// <summary>
	/// Places the cached score into an ordered page of scores and returns whether it was placed. An
	/// empty page becomes the player's entry alone. Otherwise the player goes before the first
	/// entry it is not worse than, and entries it beats move down one rank.
	/// </summary>
	static bool TryToInsertLocalScore(string boardID, ref SteamScore[] scores, SteamScore.LeaderboardEntryWithDetails localRank, out SteamScore localScore, bool topOfBoard, bool botOfBoard, UserScope userScope, bool forcePlayerInsert, ref Dictionary<string, SteamScore.LeaderboardEntryWithDetails> bestScores)
	{
		localScore = new SteamScore(localRank, SteamFriends.GetPersonaName());

        bool leaderboardNeedsInsert = false;
		if (scores.Length == 0)
		{
			scores = new SteamScore[] { localScore };
            leaderboardNeedsInsert = true;
            return leaderboardNeedsInsert;
		}
		else if ((!topOfBoard && (localScore.CompareTo(scores[0], boardID) == SteamScore.Compare.Better)) 
			|| (!botOfBoard && (localScore.CompareTo(scores[scores.Length - 1], boardID) == SteamScore.Compare.Worse)))
		{
            // The player lies outside this page, either above the first entry when this is not the
            // board's top or below the last entry when this is not its bottom. The array is left
            // unchanged and false is returned.
            return leaderboardNeedsInsert;
        }
        else
		{
            bool foundPlayerPosition = false;
			List<SteamScore> newScores = new List<SteamScore>();

			// Worked example: with ranks 4, 5 and 6, where the player is worse than rank 4 and
			// better than rank 5, the result is rank 4, then the player at rank 5 (Global scope),
			// then the old entries at ranks 6 and 7.
			for (int i = 0; i < scores.Length; i++)
			{
				if (localScore.CompareTo(scores[i], boardID) == SteamScore.Compare.Worse)
				{
					newScores.Add(scores[i]);
				}
				else
				{
					if (!foundPlayerPosition)
					{
                        foundPlayerPosition = true;
                        if (userScope == UserScope.Global && localScore.rank != scores[i].rank)
                        {
                            localScore.rank = scores[i].rank;
                            localRank.leaderboardEntry.m_nGlobalRank = localScore.rank;
                            bestScores[boardID] = localRank;
                        }
                        newScores.Add(localScore);
					}

					// An Equal entry keeps its rank, so a tie puts the player just ahead of it
					// with the same rank.
					if (localScore.CompareTo(scores[i], boardID) == SteamScore.Compare.Better)
					{
						scores[i].rank++;
					}

					newScores.Add(scores[i]);
				}
			}
			// The player is worse than every entry, so it is appended only on the board's last
			// page or when the insert is forced. In Global scope it takes the last rank plus one
			// when strictly worse, e.g. last rank 50 gives 51.
			if (!foundPlayerPosition && (botOfBoard || forcePlayerInsert))
			{
                foundPlayerPosition = true;

                if (userScope == UserScope.Global && localScore.rank != scores[scores.Length - 1].rank)
				{
                    // it's on the leaderboard file, but it's not on the cached OnLeaderboardScoresDownloaded delegate result array - update playerscore rank and insert
					localScore.rank = scores[scores.Length - 1].rank;
					if (localScore.CompareTo(scores[scores.Length - 1], boardID) == SteamScore.Compare.Worse)
					{
						localScore.rank++;
					}
					
					localRank.leaderboardEntry.m_nGlobalRank = localScore.rank;
					bestScores[boardID] = localRank;
				}
				newScores.Add(localScore);
			}
			scores = newScores.ToArray();

            return foundPlayerPosition;
		}
	}

	/// <summary>
	/// Removes the player's entry, matched by userID, and moves later ranks up by one, e.g.
	/// removing rank 3 turns ranks 4 and 5 into 3 and 4. If that entry compares Equal to the cached
	/// score, the method returns PlayerFoundAndUpToDate at once and leaves scores untouched.
	/// </summary>
	static ScoreResultType TryToRemovePlayerScore(string boardID, ref SteamScore[] scores, SteamScore.LeaderboardEntryWithDetails localRank)
	{
		SteamScore localScore = new SteamScore(localRank, SteamFriends.GetPersonaName());

		List<SteamScore> newScores = new List<SteamScore>();
		int rankOfitemToRemove = -1;
		ScoreResultType scoreResult = ScoreResultType.PlayerNotFound;
		for (int i = 0; i < scores.Length; i++)
		{
			if (scores[i].userID == localScore.userID)
			{
				if (localScore.CompareTo(scores[i], boardID) == SteamScore.Compare.Equal)
				{
					scoreResult = ScoreResultType.PlayerFoundAndUpToDate;
					return scoreResult;
				}

				scoreResult = ScoreResultType.PlayerFound;
				rankOfitemToRemove = scores[i].rank;
			}
			else
			{
				// rankOfitemToRemove stays -1 until the player is seen, so entries before the
				// player are copied unchanged.
				if (rankOfitemToRemove > 0)
				{
					if (scores[i].rank > rankOfitemToRemove)
					{
						scores[i].rank--;
					}
				}
				newScores.Add(scores[i]);
			}
		}
		scores = newScores.ToArray();

		return scoreResult;
	}

	/// <summary>
	/// Progress of 1.0 or more unlocks the achievement. Below that it is shown out of 100 with the
	/// fraction truncated, e.g. 0.456 becomes 45. The callback, which must be non-null, gets
	/// Steam's immediate return value, and a later Update stores the stats once stats have been
	/// received.
	/// </summary>
	public void ReportProgress(string achievementID, double progress, Action<bool> callback)
	{
		if (progress >= 1.0)
		{
			bool result = SteamUserStats.SetAchievement(achievementID);
			callback(result);
		}
		else
		{
			bool result = SteamUserStats.IndicateAchievementProgress(achievementID, (uint)(progress * 100), 100);
			callback(result);
		}

		shouldStoreStats = true;
	}

    /// <summary>
    /// At most one report can be parked at a time, and a non-null waitingReportCallback marks the
    /// slot as taken.
    /// </summary>
    long waitingReportScore = 0;
    string waitingReportBoard;
    Action<bool> waitingReportCallback;

    /// <summary>
    /// Gives false when Steam is not initialized. While the lookup runs or is owed, the first
    /// report is parked and the lookup is started if owed, and any further report gets false at
    /// once. Otherwise it sends a new SteamScore for the board and keeps it in m_steamScore.
    /// </summary>
    public void ReportScore(long score, string board, Action<bool> callback)
    {
        if (isInitialized == false)
        {
            if (callback != null)
            {
                callback(false);
            }
            return;
        }

        if (_isLoadingLeaderbarodsIds || _shouldLoadLeaderboardsIds)
        {
            if (waitingReportCallback == null)
            {
                waitingReportScore = score;
                waitingReportBoard = board;
                waitingReportCallback = callback;

                if (_shouldLoadLeaderboardsIds)
                    LoadLeaderboardsIds();
            }
            else
            {
                callback(false);
            }
            return;
        }

        if (m_steamScore != null)
        {
            m_steamScore = null;
        }
        SteamScore steamScore = new SteamScore(this);
        steamScore.leaderboardID = board;
        steamScore.value = score;
        steamScore.ReportScore(callback);
        m_steamScore = steamScore;
    }

    /// <summary>
    /// Adds or overwrites the cached best entry for the board, which ValidateScores later merges
    /// into downloaded pages.
    /// </summary>
    public void NewBestScore(string boardID, SteamScore.LeaderboardEntryWithDetails newBestRank)
    {
        if (!bestScores.ContainsKey(boardID))
        {
            bestScores.Add(boardID, newBestRank);
        }
        else
        {
            bestScores[boardID] = newBestRank;
        }
    }

	// Called when stats have been received
	void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
        if (!SteamManager.Initialized)
            return;

		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			// On success it marks stats as received, which enables Update's storing step, and
			// copies each registered achievement's unlocked state from Steam. On failure it clears
			// didRequestStats so Update requests stats again.
			if (EResult.k_EResultOK == pCallback.m_eResult)
			{
				Debug.Log("***********FURYDEBUG Received stats and achievements from Steam\n");

                didReceiveStats = true;

				if (UnitySingleton<SocialManager>.Instance.achievements == null)
				{
					Debug.LogWarning("There are no achievements registered on the postBuildScript.html file");
				}
				else
				{
					foreach (KeyValuePair<string, FuriAchievement> achievementEntry in UnitySingleton<SocialManager>.Instance.achievements)
					{
						bool bAchieved = false;

						// Get info from Steam
						bool ret = SteamUserStats.GetAchievement(achievementEntry.Value.id, out bAchieved);
						if (ret)
						{
							achievementEntry.Value.Activate(bAchieved);
						}
						else
						{
							Debug.LogWarning("SteamUserStats.GetAchievement failed " +
							"for Achievement " + achievementEntry.Value.displayKey + "\nwith id " + achievementEntry.Value.id +
							"\nIs it registered in the Steam Partner site?");
						}
					}
				}
			}
			else
			{
                didRequestStats = false;

                Debug.Log("FURYDEBUG!!!!!!!!!!!!!!!!!!!RequestStats - failed, " + pCallback.m_eResult);
				
			}
		}
	}

	// Called when stats are stored.
	void OnUserStatsStored(UserStatsStored_t pCallback)
	{
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
			{
				// One or more stats we set broke a constraint. They've been reverted,
				// and we should re-iterate the values now to keep in sync.

				// Fake up a callback here so that we re-load the values.
				UserStatsReceived_t callback = new UserStatsReceived_t();
				callback.m_eResult = EResult.k_EResultOK;
				callback.m_nGameID = (ulong)m_GameID;
				// The synthetic result carries this game's ID and an OK code, so it passes both
				// checks in OnUserStatsReceived.
				OnUserStatsReceived(callback);
			}
		}
	}

	//-----------------------------------------------------------------------------
	// Purpose: An achievement was stored
	//-----------------------------------------------------------------------------
	private void OnAchievementStored(UserAchievementStored_t pCallback)
	{
	}

    #region ISocialPlatform implementation

	/// <summary>
	/// Null until an Authenticate call succeeds with a SteamLocalUser, and another ILocalUser type
	/// also leaves it null.
	/// </summary>
	public UnityEngine.SocialPlatforms.ILocalUser localUser
	{
		get
		{
			return _localUser as ILocalUser;
		}
	}

	public bool isInitialized
	{
		get
		{
            return SteamManager.Initialized;
		}
	}

	public bool isLoadingLeaderboards
	{
		get
		{
            return _isLoadingLeaderbarodsIds;
        }
	}

	/// <summary>
	/// Returns false whether or not a report is in flight.
	/// </summary>
	public bool isReportingScore
	{
		get
		{
			return false;
		}
	}



	/// <summary>
	/// Delegates to the user's own Authenticate, records the user only on success, and then
	/// forwards the result to the callback if one is given.
	/// </summary>
	public void Authenticate(ILocalUser user, Action<bool> callback)
	{
		user.Authenticate(delegate(bool b)
		{
			if (b)
			{
				OnAuthenticate(user);
			}
			if (callback != null)
			{
				callback(b);
			}
		});
	}
    
    SteamLocalUser _localUser;

	void OnAuthenticate(ILocalUser user)
	{
        _localUser = user as SteamLocalUser;
	}

	public IAchievement CreateAchievement()
	{
		return null;
	}

	public ILeaderboard CreateLeaderboard()
	{
        return new SteamLeaderboard(this);
	}

	public bool GetLoading(ILeaderboard board)
	{
		return board.loading;
	}


	public void LoadAchievements(Action<IAchievement[]> callback)
	{}

	public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
	{}

	public void LoadFriends(ILocalUser user, Action<bool> callback)
	{}

	public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
	{}


	public void ShowAchievementsUI()
	{}
    
	public void ShowLeaderboardUI()
	{}

	#endregion



    /// <summary>
    /// Holds the latest SteamScore created by ReportScore, and each new report replaces it.
    /// </summary>
    SteamScore m_steamScore;
}
