/*
 * Drives the leaderboard menu: opening it picks a leaderboard ID, asks SocialManager for scores
 * and rebuilds a grid of RankView rows from the callback. Input in Update toggles between own-rank
 * and top ranges, global and friends scope, and clear-time and hits boards, and each toggle
 * restarts the load. When focus sits on the first or last row, browsing fetches a new page around
 * it, shows a placeholder row and refocuses the same player once the page returns. While scores
 * are requested the layout buttons are inactive and toggles are ignored. While rows are rebuilt,
 * UI navigation events are switched off.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Steamworks;
using DG.Tweening;

public class RankingsMenu : MonoBehaviour
{
    public Text headerText;
    public GameObject loadingFeedback;
    public UILocalizeText criteriaText;

    /// <summary>
    /// Backing field for IsUpdatingDisplay; true from the start of a row rebuild until focus is
    /// placed on a row.
    /// </summary>
    private bool isUpdatingDisplay = false;
    /// <summary>
    /// Player name whose row should get focus after the next load; OnScoreLoaded clears it once
    /// used.
    /// </summary>
    private string _selectedUserScoreID = String.Empty;

    /// <summary>
    /// Title passed to the popup retry from Update; set only after a popup has opened.
    /// </summary>
    private string disconnectedPopUpTitle = String.Empty;

    public UnityEngine.SocialPlatforms.UserScope userScope { get; private set; }

    public RankRange rankRange { get; private set; }

    public RankType rankType { get; private set; }

    /// <summary>
    /// True between issuing a social request and its callback; blocks toggles, paging and a second
    /// request at open time.
    /// </summary>
    public bool isRequestingScores { get; private set; }

    private UIMenuGroup _rankingMenu;
    private List<RankView> _views;
    /// <summary>
    /// Placeholder row shown while a further page loads; destroyed when that page arrives or when
    /// another placeholder replaces it.
    /// </summary>
    private RankView _loadingRankView;
    /// <summary>
    /// Set on open so that Update refreshes button states and labels once the current menu group
    /// reports Opening or Open.
    /// </summary>
    private bool _shouldUpdateButtons;

    public GridLayoutGroup rankViewGroup;

    public GameObject rankViewPrefab;

    /// <summary>
    /// The menu's first selectable, shown and focused whenever no rank row has focus, so focus is
    /// not lost while the grid is empty.
    /// </summary>
    private Selectable _emptySelectable;

    /// <summary>
    /// Popup retry flags: waiting makes Update try again each frame until the popup opens, and did
    /// stops repeats for this opening.
    /// </summary>
    private bool waitingToOpenDisconnectedPopup = false;
    private bool didOpenDisconnectedPopup = false;

    public bool IsUpdatingDisplay
    {
        get
        {
            return isUpdatingDisplay;
        }
        // Turning the flag on while active stops the EventSystem from sending navigation, so keys
        // can't move focus through half-built rows; any other value, including false from
        // OnDisable, turns navigation back on.
        private set
        {
            if (value == true && this.isActiveAndEnabled)
            {
                if (EventSystem.current != null)
                    EventSystem.current.sendNavigationEvents = false;
            }
            else
            {
                if (EventSystem.current != null)
                    EventSystem.current.sendNavigationEvents = true;
            }

            isUpdatingDisplay = value;
        }
    }

    private void Awake()
    {
        _rankingMenu = GetComponent<UIMenuGroup>();
        _rankingMenu.OpenStarted += new System.Action(OnOpenStarted);
        _rankingMenu.Opened += new System.Action(OnOpened);

        _views = new List<RankView>();

        _selectedUserScoreID = String.Empty;

        // Reused as the fallback focus target for an empty grid.
        _emptySelectable = _rankingMenu._firstSelectable;
        _emptySelectable.gameObject.SetActive(true);

        userScope = UnityEngine.SocialPlatforms.UserScope.Global;
        rankRange = RankRange.ME;
        rankType = RankType.TIMES;

        // Lets the first open infer rankType from a leaderboard ID that is already set.
        _initLeaderboardParams = true;

        loadingFeedback.SetActive(false);
        ClearRankViews();
    }

    private void OnDestroy()
    {
        _rankingMenu.OpenStarted -= OnOpenStarted;
        _rankingMenu.Opened -= OnOpened;
    }

    void OnOpenStarted()
    {
        // Removes rows from a previous visit; Unity destroys them at the end of the frame.
        ClearRankViews();

        _shouldUpdateButtons = true;
        // Reaching the end of the list through the selectable manager also triggers paging;
        // OnDisable removes this handler.
        UISelectableManager.OnEndOfListReached += OnBrowseInputDetected;
        UIMenuGroup.isLoadingRankings = true;
        waitingToOpenDisconnectedPopup = false;
        didOpenDisconnectedPopup = false;

        bool useDummyData = false;
        if (useDummyData)
        {
            GenerateDummyLeaderboard(scores => OnScoreLoaded(scores));
        }
        else
        {
            if (UnitySingleton<SocialManager>.Instance.Active != null)
            {
                // A request still in flight from an earlier open would otherwise overlap with a
                // new one.
                if (isRequestingScores)
                {
                    Debug.LogError("[RankingsMenu] is already requesting scores.");
                    return;
                }

                // No leaderboard chosen yet, so the board for the current rankType is used; for
                // example, TIMES gives the clear-time board ID.
                if (String.IsNullOrEmpty(UnitySingleton<SocialManager>.Instance.currentLeaderboardID))
                {
					_initLeaderboardParams = false;
					if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._speedrunUnlocked)
					{
						UnitySingleton<SocialManager>.Instance.currentLeaderboardID = selectedBoardId;
						if (String.IsNullOrEmpty(UnitySingleton<SocialManager>.Instance.currentLeaderboardID))
						{
							UnitySingleton<SocialManager>.Instance.currentLeaderboardID = GetLeaderboardID(rankType);
						}
					}
					else
						UnitySingleton<SocialManager>.Instance.currentLeaderboardID = GetLeaderboardID(rankType);

				}
                else if (_initLeaderboardParams)
                {
					// An ID was set before this first open, so rankType follows it: a hits ID
					// selects HITS and any other ID selects TIMES.
					_initLeaderboardParams = false;
					rankType = IsHitsLeaderboard(UnitySingleton<SocialManager>.Instance.currentLeaderboardID) ? RankType.HITS : RankType.TIMES;
                }

                UpdateRankMutators();
                // Passing true while rankRange is ME first refreshes the user's own score, and
                // OnUserScoreLoaded then loads the page.
                StartLoading(true);
            }
            else
            {
                Debug.LogWarning("[RankingsMenu.OnEnable] Social is not Active");
            }
        }
    }

    void OnOpened()
    {
    }

    void OnDisable()
    {
        // Restores navigation events that an unfinished rebuild may have switched off.
        IsUpdatingDisplay = false;
        ClearRankViews();

        UISelectableManager.OnEndOfListReached -= OnBrowseInputDetected;
        UIMenuGroup.isLoadingRankings = false;
        // Also cancels a pending user-score reload or delayed close, so neither can run on a
        // disabled menu.
        StopAllCoroutines();
    }


    /// <summary>
    /// Either refreshes the own score first or loads the page directly; in ME range the load asks
    /// SocialManager to look for the player.
    /// </summary>
    void StartLoading(bool leaderboardChanged = false)
    {
        UIMenuGroup.isLoadingRankings = true;

        if (IsUserScoreRefreshRequired(leaderboardChanged))
        {
            RefreshUserScore();
        }
        else
        {
            LoadScores(rankRange == RankRange.ME);
        }
    }


    /// <summary>
    /// Fetches the page at the given range and refocuses the row for selectedScoreID once it
    /// arrives.
    /// </summary>
    void LoadMoreScores(UnityEngine.SocialPlatforms.Range range, string selectedScoreID)
    {
        LoadScores(range, OnMoreScoreLoaded, selectedScoreID);
    }

    void RefreshUserScore()
    {
        isRequestingScores = true;
        UpdateButtons();
        loadingFeedback.SetActive(true);
        // The result arrives in OnUserScoreLoaded, which picks the range and loads the page.
        UnitySingleton<SocialManager>.Instance.LoadOwnScoreWithCurrentID(OnUserScoreLoaded);
    }

    void LoadScores(bool lookForPlayer = false)
    {
        isRequestingScores = true;
        UpdateButtons();

        bool useDummyData = false;
        if (useDummyData)
        {
            StartCoroutine(CleanAndGenerateDummyLeaderboard(scores => OnScoreLoaded(scores)));
        }
        else
        {
            if (rankRange == RankRange.ME)
            {
                // In ME range the local player's own row is the one to focus; with Steam disabled
                // the name is empty, so the first row gets focus instead.
                _selectedUserScoreID = GetUserName();
            }

            loadingFeedback.SetActive(true);

            UnitySingleton<SocialManager>.Instance.LoadScoresWithCurrentID(scores => OnScoreLoaded(scores), userScope, rankRange, lookForPlayer);
        }
    }

    void LoadScores(UnityEngine.SocialPlatforms.Range range, Action<IScore[]> callback, string selectedScoreID = null, bool lookForPlayer = false, bool showLoadBar = false)
    {
        isRequestingScores = true;
        UpdateButtons();

        bool useDummyData = false;
        if (useDummyData)
        {
            StartCoroutine(CleanAndGenerateDummyLeaderboard(scores => OnScoreLoaded(scores)));
        }
        else
        {
            // A null or empty ID here matches no row, so the first row is focused.
            _selectedUserScoreID = selectedScoreID;

            // Paging passes false, so only the placeholder row shows progress.
            loadingFeedback.SetActive(showLoadBar);

            UnitySingleton<SocialManager>.Instance.LoadScoresWithCurrentID(callback, userScope, range, lookForPlayer);
        }
    }

    void OnScoreLoaded(IScore[] scores, bool moreScores = false)
    {
        // Each callback rebuilds the whole grid, so a further page replaces the rows rather than
        // appending to them.
        ClearRankViews();

        isRequestingScores = false;

        // Navigation stays off until FocusOnSelectable places focus.
        IsUpdatingDisplay = true;

        RankView foundView = null;
        _views.Clear();

        if (scores != null && scores.Length > 0)
        {
            for (int i = 0; i < scores.Length; i++)
            {
                // Scores that aren't TGBScore are skipped, and a null view from a prefab without a
                // RankView is not listed.
                TGBScore p = scores[i] as TGBScore;

                if (p != null)
                {
                    RankView view = AddScore(p);

                    if (view != null)
                    {
                        _views.Add(view);
                        // The first row whose player name equals the selected ID wins; later rows
                        // with the same name are ignored.
                        if (foundView == null && !String.IsNullOrEmpty(_selectedUserScoreID))
                        {
                            if (_selectedUserScoreID == view.GetPlayerName())
                            {
                                foundView = view;
                            }
                        }
                    }
                }
            }

            UpdateHeader();

            if (this.isActiveAndEnabled)
            {
                if (foundView != null)
                {
                    // After a further page the found row is selected without centering; on a
                    // normal load it is centered.
                    FocusOnSelectable(foundView, forceScrollingUpdate: false, center: !moreScores);
                }
                else
                {
                    if (_views.Count > 0)
                    {
                        // With no match, for example when the selected ID is empty, focus goes to
                        // the top row.
                        FocusOnSelectable(_views[0]);
                    }
                }
            }
        }
        else
        {
            // On a null or empty result the header shows the not-loaded text and focus stays on
            // the empty selectable set by ClearRankViews.
            UpdateHeader(empty: true);
            IsUpdatingDisplay = false;
        }

        loadingFeedback.SetActive(false);

        UpdateButtons();

        // Cleared so that a later load does not refocus a stale player.
        _selectedUserScoreID = string.Empty;

        UIMenuGroup.isLoadingRankings = false;
    }

    void OnMoreScoreLoaded(IScore[] scores)
    {
        isRequestingScores = false;

        // The placeholder row is removed before the page is rebuilt; passing moreScores as true
        // stops centering on the refocused row.
        if (_loadingRankView != null)
        {
            Destroy(_loadingRankView.gameObject);
        }

        OnScoreLoaded(scores, true);
    }

    void OnUserScoreLoaded(IScore[] scores)
    {
        isRequestingScores = false;

        // A callback that arrives after the menu is disabled is dropped, because StartCoroutine
        // needs an active and enabled object.
        if (this.isActiveAndEnabled)
            StartCoroutine(OnUserScoreLoadedReload(UnitySingleton<SocialManager>.Instance.LocalUserScoreAvailable()));
    }

    IEnumerator OnUserScoreLoadedReload(bool userScoreAvailable)
    {
        yield return new WaitForEndOfFrame();

        // Falls back to TOP when the player has no score on this board, so ME is chosen only when
        // there is a row to center on.
        rankRange = userScoreAvailable ? RankRange.ME : RankRange.TOP;

        UpdateRankMutators();
        // leaderboardChanged is false here, so this call loads the page instead of refreshing the
        // score again.
        StartLoading();
    }

    void FocusOnEmpty()
    {
        FocusOnSelectable(null);
    }

    void FocusOnSelectable(Selectable s, bool forceScrollingUpdate = false, bool center = false)
    {
        // Placing focus ends a rebuild and turns navigation back on.
        IsUpdatingDisplay = false;

        if (s == null)
        {
            _emptySelectable.gameObject.SetActive(true);
            // Select works only on an active and enabled selectable, so the check follows the
            // SetActive call.
            if (_emptySelectable.isActiveAndEnabled)
                _emptySelectable.Select();
        }
        else
        {
            _emptySelectable.gameObject.SetActive(false);

            if (!forceScrollingUpdate)
            {
                // Normal path: sets row-keeping scrolling with a centering argument when asked,
                // then selects the row.
                UIScrollingElement.Flag_KeepRow(false, eUIScrollingType.AWAYFROMEDGE, center ? 4 : -1);
                s.Select();
            }
            else
            {
                // Paging path: sets the static wait-frame flag and forces selection through the
                // row's UIScrollingElement.
                UIScrollingElement._waitFrame = true;
                s.GetComponent<UIScrollingElement>().ForceSelect(true);
            }
        }
    }

    void ClearRankViews()
    {
        // Destroy is deferred, so the children remain until the end of the frame, while focus
        // moves to the empty selectable at once.
        foreach (Transform child in rankViewGroup.transform)
        {
            Destroy(child.gameObject);
        }

        FocusOnEmpty();
    }

    RankView AddScore(TGBScore newScore)
    {
        GameObject go = Instantiate(rankViewPrefab);
        RankView result = go.GetComponent<RankView>();

        if (result != null)
        {
            // Hits boards show the raw value; time boards scale it by the SocialManager multiplier
            // to seconds before formatting.
            string baseValue = newScore.value.ToString();
            if (rankType == RankType.TIMES)
            {
                // Converting the score into human reading format.
                float correctValue = newScore.value * UnitySingleton<SocialManager>.Instance.GetTimeMultiplierForSeconds();
                baseValue = Helper.TimeToString(correctValue, false, false);
            }

            result.Init(newScore, baseValue);
            result.transform.SetParent(rankViewGroup.transform);
            // Reset after reparenting so that the grid layout places and sizes the row.
            result.transform.localPosition = Vector3.zero;
            result.transform.localScale = Vector3.one;

            if (newScore.data != null)
            {
                // The flag sprite is looked up by country code; a missing sprite or missing data
                // leaves the row without a flag.
                var flag = Resources.Load<Sprite>("CountryFlags/" + newScore.data.userCountryCode);

                if (flag != null)
                {
                    result.SetCountryFlag(flag);
                }
            }
        }

        return result;
    }

    void AddLoadingRankView(bool addOnTop)
    {
        // Only one placeholder exists at a time.
        if (_loadingRankView != null)
        {
            Destroy(_loadingRankView.gameObject);
        }

        GameObject go = Instantiate(rankViewPrefab);
        _loadingRankView = go.GetComponent<RankView>();

        if (_loadingRankView != null)
        {
            _loadingRankView.Init("Loading");
            _loadingRankView.transform.SetParent(rankViewGroup.transform);
            _loadingRankView.transform.localPosition = Vector3.zero;
            _loadingRankView.transform.localScale = Vector3.one;

            // Navigation is a struct copy, so it is edited and then assigned back; mode None keeps
            // pad navigation from landing on the placeholder.
            var nav = _loadingRankView.navigation;
            nav.mode = Navigation.Mode.None;
            _loadingRankView.navigation = nav;

            // The placeholder goes on top when paging up and at the bottom when paging down,
            // matching the edge the player pressed towards.
            if (addOnTop)
            {
                _loadingRankView.transform.SetAsFirstSibling();
            }
            else
            {
                _loadingRankView.transform.SetAsLastSibling();
            }
        }
    }

    string GetUserName()
    {
        // The returned name is compared to RankView player names to find the player's own row.
        if (!Tweakables.instance.debugSettings.disableSteam)
            return SteamFriends.GetPersonaName();
        else
            return String.Empty;
    }

	/// <summary>
	/// True from Awake until the first open has settled the leaderboard ID or rankType.
	/// </summary>
	bool _initLeaderboardParams = false;

	public bool IsUserScoreRefreshRequired(bool leaderboardChanged)
	{
        // Only a board change in ME range needs the own score, since the player's rank differs per
        // board.
        if (leaderboardChanged && rankRange == RankRange.ME)
		{
			return true;
		}
		return false;
	}

	public static UnitySocialSettings.RankingID GetCurrentRankingID()
	{
        return Tweakables.instance.unitySocialSettings.steam;        
	}

	public static string GetLeaderboardID(RankType rankType)
	{
		var id = GetCurrentRankingID();
	    // Only the furi IDs are chosen here, while IsHitsLeaderboard also recognises
	    // furierHitsBoardID.
	    return (rankType == RankType.HITS) ? id.furiHitsBoardID : id.furiClearTimeBoardID;
	}

	public static bool IsHitsLeaderboard(string leaderboardID)
	{
		var id = GetCurrentRankingID();
		return ((leaderboardID == id.furiHitsBoardID) || (leaderboardID == id.furierHitsBoardID));
	}

	/// <summary>
	/// Always derived from rankType, so it follows the Options toggle.
	/// </summary>
	public string selectedBoardId { get { return GetLeaderboardID(rankType); } }

	public bool IsCurrentLeaderboardInitialized()
	{
		return true;
	}

	void UpdateHeader(bool empty = false)
	{
		if (empty)
		{
            headerText.text = UnitySingleton<LocalizationManager>.Instance.GetText("UI_RANKINGS_NOTLOADED");
		}
		else
		{
			// The localised header format is filled with the label and the current scope name.
			headerText.text = String.Format(UnitySingleton<LocalizationManager>.Instance.GetText("UI_RANKINGS_HEADER"), UnitySingleton<LocalizationManager>.Instance.GetText("UI_RANKINGS_LABEL"), userScope == UnityEngine.SocialPlatforms.UserScope.Global ? UnitySingleton<LocalizationManager>.Instance.GetText("UI_RANKINGS_GLOBAL") : UnitySingleton<LocalizationManager>.Instance.GetText("UI_RANKINGS_FRIENDS"));
		}
	}

	void UpdateRankMutators()
	{
		// The Submit label names the current range, while the Delete and Options labels name the
		// scope or board that a press would switch to; criteriaText shows the active board.
		GameEventManager.UpdateUILayoutButtonText(UIMenuInputLayout.EInputType.Submit, rankRange == RankRange.ME ? UnitySingleton<LocalizationManager>.Instance.GetText("UI_RANKINGS_ME") : UnitySingleton<LocalizationManager>.Instance.GetText("UI_RANKINGS_TOP"));
		GameEventManager.UpdateUILayoutButtonText(UIMenuInputLayout.EInputType.Delete, userScope == UnityEngine.SocialPlatforms.UserScope.Global ? UnitySingleton<LocalizationManager>.Instance.GetText("UI_RANKINGS_FRIENDS") : UnitySingleton<LocalizationManager>.Instance.GetText("UI_RANKINGS_GLOBAL"));
		GameEventManager.UpdateUILayoutButtonText(UIMenuInputLayout.EInputType.Options, rankType == RankType.HITS ? UnitySingleton<LocalizationManager>.Instance.GetText("UI_RANKINGS_TIME") : UnitySingleton<LocalizationManager>.Instance.GetText("UI_RANKINGS_HITS"));
        criteriaText.ChangeID(rankType == RankType.HITS ? "UI_FILTER_CRITERIA_HITS" : "UI_FILTER_CRITERIA_CLEARTIME");
	}

	void UpdateButtons()
	{
		// Submit is enabled only when the player has a score, since ME would have nothing to show
		// otherwise.
		if (!isRequestingScores)
		{
			if (UnitySingleton<SocialManager>.Instance.LocalUserScoreAvailable())
			{
				GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Submit, UIMenuInputLayout.EInputState.Normal);
			}
			else
			{
				GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Submit, UIMenuInputLayout.EInputState.Inactive);
			}

			GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Delete, UIMenuInputLayout.EInputState.Normal);
			GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Options, UIMenuInputLayout.EInputState.Normal);
		}
		else
		{
			GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Submit, UIMenuInputLayout.EInputState.Inactive);
			GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Delete, UIMenuInputLayout.EInputState.Inactive);
			GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Options, UIMenuInputLayout.EInputState.Inactive);
		}
	}


    void Update()
    {
        if (_shouldUpdateButtons)
        {
            // Waits until the current menu group is opening or open before touching the layout
            // buttons.
            if (UIMenuGroup._currentGroup.CurrentMenuState == UIMenuGroup.MenuState.Opening || UIMenuGroup._currentGroup.CurrentMenuState == UIMenuGroup.MenuState.Open)
            {
                UpdateButtons();
                UpdateRankMutators();
                loadingFeedback.SetActive(isRequestingScores);
                _shouldUpdateButtons = false;
            }
        }

        // Retries a popup that couldn't open earlier, for example while another popup was showing.
        if (waitingToOpenDisconnectedPopup && !didOpenDisconnectedPopup)
        {
            TryAndOpenDisconnectedPopup(disconnectedPopUpTitle);
        }

        if (!UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen())
        {
            // Toggles react only with the InControl input module active and no request in flight.
            if (EventSystem.current.currentInputModule as InControl.InControlInputModule != null && !isRequestingScores)
            {
                if (UnitySingleton<InputControlManager>.Instance.GUISubmitWasPressed())
                {
                    rankRange = rankRange == RankRange.ME ? RankRange.TOP : RankRange.ME;

                    // Switching to ME without a player score goes back to TOP and greys out Submit
                    // instead of reloading.
                    if (rankRange == RankRange.ME && !UnitySingleton<SocialManager>.Instance.LocalUserScoreAvailable())
                    {
                        rankRange = RankRange.TOP;
                        GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Submit, UIMenuInputLayout.EInputState.Inactive);
                    }
                    else
                    {
                        UpdateRankMutators();
                        StartLoading();
                    }
                }
                else if (UnitySingleton<InputControlManager>.Instance.GUIDeleteWasPressed())
                {
                    userScope = userScope == UnityEngine.SocialPlatforms.UserScope.Global ? UnityEngine.SocialPlatforms.UserScope.FriendsOnly : UnityEngine.SocialPlatforms.UserScope.Global;

                    UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Delete);

                    UpdateRankMutators();
                    StartLoading();
                }
                else if (UnitySingleton<InputControlManager>.Instance.GUIOptionWasPressed())
                {
                    // Changing board sets the new leaderboard ID and passes true, so in ME range
                    // the player's own score is refreshed for that board.
                    rankType = rankType == RankType.TIMES ? RankType.HITS : RankType.TIMES;
                    UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Options);

                    UnitySingleton<SocialManager>.Instance.currentLeaderboardID = selectedBoardId;
                    UpdateRankMutators();
                    StartLoading(true);
                }
            }

            // Up and Down page only once a grid exists, no request is running and focus has been
            // placed.
            if (_views.Count > 0 && !isRequestingScores && !IsUpdatingDisplay)
            {
                if (UnitySingleton<InputControlManager>.Instance.GUIDirectionWasPressed(MoveDirection.Down))
                {
                    OnBrowseInputDetected(false);
                }
                else if (UnitySingleton<InputControlManager>.Instance.GUIDirectionWasPressed(MoveDirection.Up))
                {
                    OnBrowseInputDetected(true);
                }
            }
        }
    }

    void OnBrowseInputDetected(bool up)
    {
        if (!isRequestingScores)
        {
            if (up)
            {
                var firstView = _views[0];

                // Paging up needs the first row selected; the start steps back 20 ranks and is
                // clamped to 1, so a first rank of 35 gives a page from 15 and a first rank of 12
                // gives a page from 1.
                if (firstView.isSelected && firstView.score.rank >= 1)
                {
                    int index = Mathf.Max(firstView.score.rank - 20, 1);
                    UnityEngine.SocialPlatforms.Range newRange = new UnityEngine.SocialPlatforms.Range(index, SocialManager.RankingPageSize(userScope));

                    AddLoadingRankView(true);
                    FocusOnSelectable(firstView, forceScrollingUpdate: true);

                    LoadMoreScores(newRange, firstView.GetPlayerName());
                }
            }
            else
            {
                var lastView = _views[_views.Count - 1];

                if (lastView.isSelected)
                {
                    // Paging down starts at the rank of the row ten from the end, so with 50 rows
                    // the page starts at the 41st row's rank and overlaps the old page.
                    int index = Mathf.Max(_views.Count - 10, 0);
                    UnityEngine.SocialPlatforms.Range newRange = new UnityEngine.SocialPlatforms.Range(_views[index].score.rank, SocialManager.RankingPageSize(userScope));

                    AddLoadingRankView(false);
                    FocusOnSelectable(lastView, forceScrollingUpdate: true);

                    LoadMoreScores(newRange, lastView.GetPlayerName());
                }
            }
        }
    }

    void OnRankingErrorDialogClosed()
    {
        CloseMenu();
    }

    void CloseMenu()
    {
        // Cancels only when the menu is fully open; otherwise closing waits for the Opened event.
        if (_rankingMenu.CurrentMenuState == UIMenuGroup.MenuState.Open)
        {
            _rankingMenu.Cancel();
        }
        else
        {
            _rankingMenu.Opened += new System.Action(WaitForMenuOpenThenClose);
        }
    }

    void WaitForMenuOpenThenClose()
    {
        // Delegates compare by target and method, so this new delegate removes the one added in
        // CloseMenu.
        _rankingMenu.Opened -= new System.Action(WaitForMenuOpenThenClose);
        StartCoroutine(WaitFrameThenClose());
    }

    IEnumerator WaitFrameThenClose()
    {
        // Waits one frame end after Opened, so Cancel runs after the opening handlers have
        // finished.
        yield return new WaitForEndOfFrame();
        _rankingMenu.Cancel();
    }

    void TryAndOpenDisconnectedPopup(string title)
    {
        if (didOpenDisconnectedPopup)
            return;

        // The popup opens only when this component is enabled, the current group is open and no
        // other popup is showing; otherwise Update retries.
        if (this.enabled && UIMenuGroup._currentGroup.CurrentMenuState == UIMenuGroup.MenuState.Open && !UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen())
        {
            // Pressing OK closes the ranking menu through CloseMenu.
            UnitySingleton<UIPopupManager>.Instance.OpenPopup(title, "TRC_ONLINE_DISCONNECTED_MSG_XBOX", "PU_OK", CloseMenu, string.Empty, null);
            didOpenDisconnectedPopup = true;
            waitingToOpenDisconnectedPopup = false;
            disconnectedPopUpTitle = title;
        }
        else
        {
            waitingToOpenDisconnectedPopup = true;
        }
    }

    void GenerateDummyLeaderboard(Action<IScore[]> callback)
    {
        SteamScore[] dummyScores = new SteamScore[SocialManager.RankingPageSize(userScope)];

        int score;

        for (int i = 0; i < dummyScores.Length; ++i)
        {
            // Time scores rise with rank in equal steps plus random jitter; with a page of 50 the
            // step is 1700, so rank 1 falls between 1700 and 3399.
            if (rankType == RankType.TIMES)
                score = (i + 1) * (85000 / dummyScores.Length) + UnityEngine.Random.Range(0, 85000 / dummyScores.Length);
            else
            {
                // Each hit score adds 0 to 4 to the previous rank's score, so the values never
                // decrease down the list.
                if (i > 0)
                    score = (int)dummyScores[i - 1].value + UnityEngine.Random.Range(0, 5);
                else
                    score = UnityEngine.Random.Range(0, 5);
            }

            // Names are random numbers from 0 to 9998, and ranks run from 1.
            dummyScores[i] = SteamScore.GetDummyScore(String.Empty + UnityEngine.Random.Range(0, 9999), i + 1, score);
        }

        callback.Invoke(dummyScores);
    }

    IEnumerator CleanAndGenerateDummyLeaderboard(Action<IScore[]> callback)
    {
        ClearRankViews();
        // Waiting lets the destroyed rows go before the dummy rows arrive.
        yield return new WaitForEndOfFrame();

        GenerateDummyLeaderboard(callback);
    }

    IEnumerator WaitAndLoad(UnityEngine.SocialPlatforms.Range newRange, string userID, float waitTime)
    {
        // Delays a paging load by waitTime seconds, and the results go through OnMoreScoreLoaded.
        yield return new WaitForSeconds(waitTime);

        LoadScores(newRange, OnMoreScoreLoaded, userID);
    }
}
