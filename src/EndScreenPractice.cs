/*
 * Shows the results of a practice fight: time, hits and KO values with their ranks, compared
 * against the statistics snapshot taken before the previous practice attempt. OnEnable fills
 * everything, subscribes to game reset and starts a coroutine that waits, reveals the menu,
 * selects its first child and sets time scale to zero. It then replaces the stored snapshot with a
 * new Statistics built from the level's statistics for this difficulty, which the next attempt
 * compares against. Once the menu is active, submit restarts, cancel goes to the main menu and the
 * options button opens the reward menu, except while the reward menu is already open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EndScreenPractice : UnitySingleton<EndScreenPractice>
{
    public Text _titleBoss                      = null;
    public Text _titleDifficultyValue           = null;

    public Text _timeValue                      = null;
    public RankIconManager _timeRank            = null;
    public Text _bestTime                       = null;

    public Text _hitsValue                      = null;
    public RankIconManager _hitsRank            = null;
    public Text _bestHits                       = null;

    public Text _koValue                        = null;
    public RankIconManager _koRank              = null;
    public Text _bestKo                         = null;

    public RankIconManager _globalRank          = null;
    public RankIconManager _bestGlobalRank      = null;

    public GameObject _menu                     = null;
    public float _timeBeforeMenu                = 0f;

    public RewardMenu _rewardMenu               = null;

    public EventSystem _eventSystem             = null;
    private GameRanking _gameRanking            = null;

    private GameEventDelegateSubscriber OnGameResetDS   = new GameEventDelegateSubscriber();

    /// <summary>
    /// Starts inactive; Open activates it, which runs OnEnable. The reset callback is bound once
    /// here and subscribed again on each enable.
    /// </summary>
    public override void Init()
    {
        base.Init();
        gameObject.SetActive(false);

        OnGameResetDS.Callback                  = OnGameReset;
    }

    private void OnEnable()
    {
        GameManager.Instance.gameSubState       = GameSubState.EndScreen;
        GameDataInfo _currentGameData           = GlobalGameManager.Instance.CurrentGameData;
        DelegateManager.Instance.SubscribeOnGameReset(OnGameResetDS);

        // Cleared by WaitToEnableMenu once the menu is shown.
        UIMenuGroup.isEndMenuOpening            = true;
        _menu.SetActive(false);
        StartCoroutine(WaitToEnableMenu());

        // Outside practice mode or without game data, the texts keep their earlier values and
        // _gameRanking is unchanged.
        if (GlobalGameManager.Instance.CurrentGameMode == GameMode.Practice && _currentGameData != null)
        {
            LevelDescription _level;
            // Assignment inside the condition; the titles are left alone when the level isn't
            // found.
            if ((_level = GlobalGameManager.Instance._levels[_currentGameData._currentLevel]) != null)
            {
                _titleBoss.text                 = LocalizationManager.Instance.GetText(_level.NAME_ID).ToUpper();
                _titleDifficultyValue.text      = LocalizationManager.Instance.GetText("UI_GAMESLOT_DIFFICULTY_" + (int)_currentGameData._gameDifficulty).ToUpper();
            }

            Statistics practiceStats    = new Statistics();
            practiceStats._hits         = GameManager.Instance.BossHits;
            practiceStats._KO           = GameManager.Instance.BossKO;
            // The time shown is GameManager's last-hit time.
            practiceStats._time         = GameManager.Instance.LasHitTime;

            _timeValue.text             = Helper.TimeToString(practiceStats._time);
            _hitsValue.text             = practiceStats._hits.ToString();
            _koValue.text               = practiceStats._KO.ToString();

            // _gameRanking starts as this attempt's ranking and may be replaced by the earlier one
            // below.
            GameRanking practiceStatsRanking    = new GameRanking(practiceStats, GlobalGameManager.Instance.CurrentGameData._currentLevel, GameManager.Instance.CurrentDifficulty);

            if (practiceStatsRanking != null)
            {
                _timeRank.DisplayRank(practiceStatsRanking.clearTimeRank);
                _koRank.DisplayRank(practiceStatsRanking.koRank);
                _hitsRank.DisplayRank(practiceStatsRanking.hitsRank);
                _globalRank.DisplayRank(practiceStatsRanking.globalRank);

                _gameRanking                                                                = practiceStatsRanking;
            }

            // Comparison needs the level unlocked, statistics for this difficulty and a snapshot
            // from before the previous practice; otherwise every best field shows the new-record
            // text.
            if (GlobalGameManager.Instance.GlobalGameData._unlockedLevels.ContainsKey(_currentGameData._currentLevel)
                && GlobalGameManager.Instance.GlobalGameData._unlockedLevels[_currentGameData._currentLevel]._statistics.ContainsKey(_currentGameData._gameDifficulty)
                && GlobalGameManager.Instance.GlobalGameData._unlockedLevels[_currentGameData._currentLevel]._lastStatisticsBeforeNewPractice != null)
            {
                Statistics previousStats                                                                = GlobalGameManager.Instance.GlobalGameData._unlockedLevels[_currentGameData._currentLevel]._lastStatisticsBeforeNewPractice;

                // Lower counts as better for all three values: strictly lower shows new record, a
                // tie shows the old value, e.g. 62 s against 70 s shows new record, 70 s against
                // 70 s shows 70 s.
                if (practiceStats._time < previousStats._time)
                {
                    _bestTime.text                                                              = LocalizationManager.Instance.GetText("UI_NEWRECORD");
                }
                else
                {
                    _bestTime.text                                                              = Helper.TimeToString(previousStats._time);
                }

                if (practiceStats._hits < previousStats._hits)
                {
                    _bestHits.text                                                              = LocalizationManager.Instance.GetText("UI_NEWRECORD");
                }
                else
                {
                    _bestHits.text                                                              = previousStats._hits.ToString();
                }

                if (practiceStats._KO < previousStats._KO)
                {
                    _bestKo.text                                                                = LocalizationManager.Instance.GetText("UI_NEWRECORD");
                }
                else
                {
                    _bestKo.text                                                                = previousStats._KO.ToString();
                }

                GameRanking previousStatsRanking                                                = new GameRanking(previousStats, GlobalGameManager.Instance.CurrentGameData._currentLevel, GameManager.Instance.CurrentDifficulty);

                if(previousStatsRanking != null && practiceStatsRanking != null)
                {
                    // A strictly higher globalRank counts as a new record; otherwise the previous
                    // rank is shown and _gameRanking switches to the previous ranking, which is
                    // what the reward menu then receives.
                    if (practiceStatsRanking.globalRank > previousStatsRanking.globalRank)
                    {
                        _bestGlobalRank.DisplayNewRecord();
                    }
                    else
                    {
                        _bestGlobalRank.DisplayRank(previousStatsRanking.globalRank);
                        _gameRanking                                                            = previousStatsRanking;
                    }
                }
            }
            else
            {
                _bestTime.text                                                                  = LocalizationManager.Instance.GetText("UI_NEWRECORD");
                _bestHits.text                                                                  = LocalizationManager.Instance.GetText("UI_NEWRECORD");
                _bestKo.text                                                                    = LocalizationManager.Instance.GetText("UI_NEWRECORD");

                _bestGlobalRank.DisplayNewRecord();
            }

            // Runs after every practice result, with or without a comparison; the dictionaries are
            // indexed directly, so the level and its difficulty entry must exist or this throws.
            GlobalGameManager.Instance.GlobalGameData._unlockedLevels[_currentGameData._currentLevel]._lastStatisticsBeforeNewPractice = new Statistics(GlobalGameManager.Instance.GlobalGameData._unlockedLevels[_currentGameData._currentLevel]._statistics[_currentGameData._gameDifficulty]);
        }
    }

    private void OnDisable()
    {
        if (GameManager.IsAvailable() && GameManager.Instance.gameSubState == GameSubState.EndScreen)
        {
            GameManager.Instance.gameSubState = GameSubState.Normal;
        }
        // The Unsubscribed flag prevents a second unsubscribe after Restart or an earlier disable.
        if (DelegateManager.IsAvailable() && !OnGameResetDS.Unsubscribed)
        {
            DelegateManager.Instance.UnsubscribeOnGameReset(OnGameResetDS);
        }
    }

    private void OnGameReset()
    {
        // Stopping coroutines keeps a pending WaitToEnableMenu from revealing the menu or changing
        // time scale after the screen is hidden.
        StopAllCoroutines();
        GetComponent<UIMenuGroup>().Close();
        gameObject.SetActive(false);
    }

    private IEnumerator WaitToEnableMenu()
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(_timeBeforeMenu));
        _menu.SetActive(true);
        GetComponent<UIMenuGroup>().Open(false);

        if (_eventSystem != null)
        {
            _eventSystem.gameObject.SetActive(true);
            _eventSystem.SetSelectedGameObject(_menu.transform.GetChild(0).gameObject);
        }

        // Time scale drops to zero only after the menu is open, and the opening flag is cleared
        // last.
        GameEventManager.RequestTimeScaleChange(0f, TimeManager.indefiniteDuration);
        UIMenuGroup.isEndMenuOpening = false;
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Update()
    {
        // Each button is checked on its own within the same frame.
        if (_menu.gameObject.activeInHierarchy && EventSystem.current != null && !UIPopupManager.Instance.IsPopUpOpen())
        {
            // All three actions are ignored while the reward menu is open.
            if (InputControlManager.Instance.GUISubmitWasPressed(false) && !_rewardMenu.gameObject.activeInHierarchy)
            {
                Restart();
            }
            if (InputControlManager.Instance.GUICancelWasPressed() && !_rewardMenu.gameObject.activeInHierarchy)
            {
                GoToMainMenu();
            }
            if (InputControlManager.Instance.GUIOptionWasPressed() && !_rewardMenu.gameObject.activeInHierarchy)
            {
                UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Options);
                OpenRewardMenu();
            }
        }
    }

    private void Restart()
    {
        GetComponent<UIMenuGroup>().Close();
        gameObject.SetActive(false);
        // OnDisable from the line above normally has already unsubscribed, so this check only acts
        // if it hasn't; either way OnGameReset won't run for the reset that follows.
        if (DelegateManager.IsAvailable() && !OnGameResetDS.Unsubscribed)
        {
            DelegateManager.Instance.UnsubscribeOnGameReset(OnGameResetDS);
        }
        GameManager.Instance.Reset();
    }

    private void GoToMainMenu()
    {
        GlobalGameManager.Instance.GoToMainMenu();
    }

    private void OpenRewardMenu()
    {
        // Opens the reward menu over this screen and passes the ranking chosen in OnEnable.
        _rewardMenu.gameObject.GetComponent<UIAnimatorMenuGroup>().OpenOver();
        _rewardMenu.SetReward(GlobalGameManager.Instance.CurrentGameData._currentLevel, _gameRanking, GlobalGameManager.Instance.CurrentGameData._gameDifficulty);
    }
}
