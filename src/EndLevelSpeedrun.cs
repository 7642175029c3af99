/*
 * Shows the end-of-level speedrun summary: time and boss hits for this level and for the run so
 * far, each compared against the stored best run for the same difficulty. Open fills the texts and
 * starts a coroutine that waits, then shows the menu, selects its first child and sets time scale
 * to zero. Enabling sets the EndScreen substate and disabling restores Normal. Once the menu is
 * active, a submit press hides this screen and moves to the next level. The static opening flag
 * stays set from Open until the menu appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EndLevelSpeedrun : UnitySingleton<EndLevelSpeedrun>
{
    public Text _guardianTime              = null;
    public Text _guardianTimeDiff          = null;
    public Text _totalTime                 = null;
    public Text _totalTimeDiff             = null;
    public Text _guardianHits              = null;
    public Text _guardianHitsDiff          = null;
    public Text _totalHits                 = null;
    public Text _totalHitsDiff             = null;
    public Color _positiveColor;
    public Color _negativeColor;
    public GameObject _menu                = null;
    public float _timeBeforeMenu           = 0f;
    public EventSystem _eventSystem        = null;

    /// <summary>
    /// Starts hidden until Open activates it.
    /// </summary>
    public override void Init()
    {
        base.Init();
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        GameManager.Instance.gameSubState      = GameSubState.EndScreen;
    }

    private void OnDisable()
    {
        // The IsAvailable check keeps disabling from touching a GameManager that isn't available;
        // only an EndScreen substate is reset, so a substate set elsewhere in the meantime is
        // kept.
        if(GameManager.IsAvailable() && GameManager.Instance.gameSubState == GameSubState.EndScreen)
        {
            GameManager.Instance.gameSubState  = GameSubState.Normal;
        }
    }

    public void Open()
    {
        UIMenuGroup.isEndMenuOpening = true;
        // Activating runs OnEnable first; the menu part stays hidden until the coroutine reveals
        // it after _timeBeforeMenu.
        gameObject.SetActive(true);
        _menu.SetActive(false);
        StartCoroutine(WaitToEnableMenu());

        GameDataInfo _currentGameData           = GlobalGameManager.Instance.CurrentGameData;

        if (_currentGameData != null)
        {
            // On the final level the submit prompt uses a different text id.
            if (_currentGameData._currentLevel == "MOTHERSHIP")
            {
                GetComponent<UIMenuGroup>().overrideSubmitTextId = "UI_SPEEDRUN_FINAL";
            }

            _guardianTime.text  = Helper.TimeToString(GameManager.Instance.SessionTime);
            // The run total adds this session to the time stored for earlier levels, e.g. 300 s
            // stored plus 95 s now gives 395 s.
            _totalTime.text     = Helper.TimeToString(_currentGameData._currentSpeedrunData.TotalTime + GameManager.Instance.SessionTime);

            _guardianHits.text  = GameManager.Instance.BossHits.ToString();
            _totalHits.text     = (_currentGameData._currentSpeedrunData.TotalHits + GameManager.Instance.BossHits).ToString();

            // Diffs appear only when a best run exists for this difficulty and it holds this
            // level; in every other case all four diff texts are cleared.
            if (GlobalGameManager.Instance.GlobalGameData._bestSpeedrun.ContainsKey(_currentGameData._gameDifficulty))
            {
                GlobalSpeedrunData ghost    = GlobalGameManager.Instance.GlobalGameData._bestSpeedrun[_currentGameData._gameDifficulty];
                if (ghost != null)
                {
                    if (ghost.data.ContainsKey(_currentGameData._currentLevel))
                    {
                        Statistics levelData    = ghost.data[_currentGameData._currentLevel];
                        // Zero or negative means equal to or faster than the best and gets the
                        // positive colour, e.g. 80 s now against 95 s best gives -15, shown with a
                        // minus sign and the absolute 15 s.
                        float auxRawDiff        = GameManager.Instance.SessionTime - levelData._time;
                        _guardianTimeDiff.text  = "(" + (auxRawDiff <= 0 ? "- " : "+ ") + Helper.TimeToString(Mathf.Abs(auxRawDiff)) + ")";
                        _guardianTimeDiff.color = auxRawDiff <= 0 ? _positiveColor : _negativeColor;

                        // Same rule for hits: 3 hits against a best of 5 gives -2 and the positive
                        // colour.
                        int auxHitsDiff         = GameManager.Instance.BossHits - levelData._hits;
                        _guardianHitsDiff.text  = "(" + (auxHitsDiff <= 0 ? "- " : "+ ") + Mathf.Abs(auxHitsDiff) + ")";
                        _guardianHitsDiff.color = auxHitsDiff <= 0? _positiveColor : _negativeColor;

                        // The total diff adds this session to the current run's TimeToLevel for
                        // this level and subtracts the best run's TimeToLevel for the same level.
                        float auxTime           = GameManager.Instance.SessionTime + _currentGameData._currentSpeedrunData.TimeToLevel(_currentGameData._currentLevel) - ghost.TimeToLevel(_currentGameData._currentLevel);
                        _totalTimeDiff.text     = "(" + (auxTime <= 0? "- " : "+ ") + Helper.TimeToString(Mathf.Abs(auxTime)) + ")";
						_totalTimeDiff.color    = auxTime <= 0? _positiveColor : _negativeColor;

                        int auxTotalHits        = GameManager.Instance.BossHits + _currentGameData._currentSpeedrunData.HitsToLevel(_currentGameData._currentLevel) - ghost.HitsToLevel(_currentGameData._currentLevel);
                        _totalHitsDiff.text     = "(" + (auxTotalHits <= 0 ? "- " : "+ ") + Mathf.Abs(auxTotalHits) + ")";
                        _totalHitsDiff.color    = auxTotalHits <=0? _positiveColor : _negativeColor;
                    }
                    else
                    {
                        _guardianTimeDiff.text  = string.Empty;
                        _totalTimeDiff.text     = string.Empty;
                        _guardianHitsDiff.text  = string.Empty;
                        _totalHitsDiff.text     = string.Empty;
                    }
                }
                else
                {
                    _guardianTimeDiff.text  = string.Empty;
                    _totalTimeDiff.text     = string.Empty;
                    _guardianHitsDiff.text  = string.Empty;
                    _totalHitsDiff.text     = string.Empty;
                }
            }
            else
            {
                _guardianTimeDiff.text      = string.Empty;
                _totalTimeDiff.text         = string.Empty;
                _guardianHitsDiff.text      = string.Empty;
                _totalHitsDiff.text         = string.Empty;
            }
        }
    }

    private IEnumerator WaitToEnableMenu()
    {            
        // The menu is revealed only after waiting _timeBeforeMenu through
        // CoroutineUtil.WaitForRealSeconds.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(_timeBeforeMenu));
        _menu.SetActive(true);
        GetComponent<UIMenuGroup>().Open(false);

        if (_eventSystem != null)
        {
            _eventSystem.gameObject.SetActive(true);
            // Gives the event system a selection; _menu must have at least one child.
            _eventSystem.SetSelectedGameObject(_menu.transform.GetChild(0).gameObject);
        }

        // Time scale drops to zero only after the menu is open, and the opening flag is cleared
        // last.
        GameEventManager.RequestTimeScaleChange(0f, TimeManager.indefiniteDuration);
        UIMenuGroup.isEndMenuOpening = false;
    }

    void Update()
    {
        // Submit counts only once the menu is active and no popup is open, so presses during the
        // delay are ignored.
        if (_menu.gameObject.activeInHierarchy && EventSystem.current != null && !UIPopupManager.Instance.IsPopUpOpen() && InputControlManager.Instance.GUISubmitWasPressed(false))
        {
            GoToNextLevel();
        }
    }

    private void Restart()
    {
        gameObject.SetActive(false);
        GameManager.Instance.Reset();
    }

    private void GoToNextLevel()
    {
        // Hiding first lets OnDisable reset the substate before the global manager moves on.
        gameObject.SetActive(false);
        GlobalGameManager.Instance.GoToNextLevel();
    }
}
