/*
 * Represents one level slot in the practice or extra list. Init stores the level id, difficulty
 * and list mode, then Refresh fills the name, rank, best time and KO and hit texts from the saved
 * unlocked-level data, or shows the never-done label when that difficulty has no statistics.
 * Submitting or double-clicking starts practice on that level and difficulty unless a popup is
 * open. SwitchDetails toggles between the rank view and the time and stats view, and selecting the
 * slot sets the Delete input hint's state and label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class LevelView : UISelectable, ISubmitHandler
{
    private RectTransform _rectTransform;
    private UISelectableSfx _selectableSFX;
    private bool _hasData;
    private bool _isDisplayingRank;

    public GameDifficulty _gameDifficulty = GameDifficulty.Hard;
    public GameSlotInfo info;
    public PracticeMenu.ListMode _mode;
    public string _levelID = string.Empty;
    public Text _currentLevel;
    public Text _rankValue;
    public Text _statFastestRun;
    public Text _statLessHits;
    public Text _neverDoneLabel;
    public Image _vignette;
    public GameObject _rankContainer;
    public string _toDetailsInputText;
    public string _toSummaryInputText;
    public UnityEvent _onClick;

    public bool HasData { get { return _hasData; } }
    public bool IsDisplayingRank { get { return _isDisplayingRank; } }

    public void Init(string levelId, GameDifficulty difficulty, PracticeMenu.ListMode mode)
    {
        // The sound component is cached only here, so Init must run before the double-click
        // handler uses it.
        _selectableSFX = GetComponent<UISelectableSfx>();
        _levelID = levelId;
        _gameDifficulty = difficulty;
        _mode = mode;
        // Init resets to the rank view, so a freshly initialised slot with data always opens
        // showing its rank.
        _isDisplayingRank = true;
        Refresh();
    }

    void Refresh()
    {
        // An empty id, a level not unlocked, or a level without description destroys only this
        // component, leaving its GameObject in place.
        if (!string.IsNullOrEmpty(_levelID))
        {
            if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._unlockedLevels.ContainsKey(_levelID))
            {
                var data = UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._unlockedLevels[_levelID];
                LevelDescription desc;
                if ((desc = UnitySingleton<GlobalGameManager>.Instance._levels[_levelID]) != null)
                {
                    // Practice mode uses the regular level name; every other mode uses the extra
                    // name.
                    if (_mode == PracticeMenu.ListMode.Practice)
                        _currentLevel.text = UnitySingleton<GlobalGameManager>.Instance._levels.GetName(_levelID);
                    else
                        _currentLevel.text = UnitySingleton<GlobalGameManager>.Instance._levels.GetExtraName(_levelID);
                    if (data._statistics.ContainsKey(_gameDifficulty))
                    {
                        _hasData = true;
                        var s = data._statistics[_gameDifficulty];
                        // The displayed rank is derived from the stored statistics together with
                        // the description ID and the difficulty.
                        GameRanking ranking = new GameRanking(s, desc.ID, _gameDifficulty);
                        _rankValue.text = ranking.globalRank.ToString();
                        // Both texts are localized format templates: the time fills the first, and
                        // the KO count and hits fill the second.
                        _statFastestRun.text = string.Format(UnitySingleton<LocalizationManager>.Instance.GetText("UI_GAMESLOT_TIME"), Helper.TimeToString(s._time, showMilliseconds: false));
                        _statLessHits.text = string.Format(UnitySingleton<LocalizationManager>.Instance.GetText("UI_GAMESLOT_STATS"), s._KO, s._hits);
                        SetDetailsDisplay(_isDisplayingRank);
                        _neverDoneLabel.gameObject.SetActive(false);
                    }
                    else
                    {
                        _hasData = false;
                        _rankContainer.SetActive(false);
                        _statFastestRun.gameObject.SetActive(false);
                        _statLessHits.gameObject.SetActive(false);
                        _neverDoneLabel.gameObject.SetActive(true);
                    }
                    // The vignette is set whether or not statistics exist for this difficulty.
                    _vignette.sprite = desc._vignettePractice;
                }
                else
                {
                    Destroy(this);
                }
            }
            else
            {
                Destroy(this);
            }
        }
        else
        {
            Destroy(this);
        }
    }

    protected override void OnSelected()
    {
        base.OnSelected();

        // If the current menu group is not open yet, the hint is updated on the next menu-open
        // event, and that handler unsubscribes itself after one call.
        if (UIMenuGroup._currentGroup.CurrentMenuState != UIMenuGroup.MenuState.Open)
        {
            UIMenuGroup.OnMenuOpen += OnMenuOpen;
        }
        else
        {
            UpdateInputLayoutButtonState();
            UpdateInputLayoutButtonText();
        }
    }

    private void OnMenuOpen(UIMenuGroup menu)
    {
        UIMenuGroup.OnMenuOpen -= OnMenuOpen;

        UpdateInputLayoutButtonState();
        UpdateInputLayoutButtonText();
    }

    public void OnSubmit(BaseEventData data)
    {
        // Goes ahead when there is no popup manager or no popup open, so a submit aimed at a popup
        // does not start a level.
        if (UnitySingleton<UIPopupManager>.Instance == null ||
          !UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen())
        {
            // The click event fires before practice is started.
            _onClick.Invoke();
            UnitySingleton<GlobalGameManager>.Instance.StartPractice(_levelID, _gameDifficulty);
        }
    }

    protected override void OnDoubleClick()
    {
        if (UnitySingleton<UIPopupManager>.Instance == null ||
          !UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen())
        {
            _selectableSFX.PlaySelectSFX();
            UnitySingleton<GlobalGameManager>.Instance.StartPractice(_levelID, _gameDifficulty);
        }
    }


    public void SwitchDetails()
    {
        // Without data SetDetailsDisplay changes nothing, but the flag and the hint text still
        // flip.
        _isDisplayingRank = !_isDisplayingRank;
        UpdateInputLayoutButtonText();
        SetDetailsDisplay(_isDisplayingRank);
    }

    private void SetDetailsDisplay(bool displayRank)
    {
        if (_hasData)
        {
            if (displayRank)
            {
                _rankContainer.SetActive(true);
                _statFastestRun.gameObject.SetActive(false);
                _statLessHits.gameObject.SetActive(false);
            }
            else
            {
                _rankContainer.SetActive(false);
                _statFastestRun.gameObject.SetActive(true);
                _statLessHits.gameObject.SetActive(true);
            }
        }
    }

    private void UpdateInputLayoutButtonState()
    {
        // The Delete hint is Normal when this level has statistics and Inactive when it has none.
        GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Delete, HasData ? UIMenuInputLayout.EInputState.Normal : UIMenuInputLayout.EInputState.Inactive);
    }

    private void UpdateInputLayoutButtonText()
    {
        // While the rank is shown, the hint offers the details text; otherwise it offers the
        // summary text.
        GameEventManager.UpdateUILayoutButtonText(UIMenuInputLayout.EInputType.Delete, UnitySingleton<LocalizationManager>.Instance.GetText(IsDisplayingRank ? _toDetailsInputText : _toSummaryInputText));
    }
}
