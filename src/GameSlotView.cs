/*
 * One save-slot entry in the load-game list. Refresh fills it from GlobalGameManager's slot data,
 * or shows the empty view when the slot's id is not among the saved slots. It listens for slot
 * deletion and selection while enabled, confirms deletion through a popup, and loads the slot on
 * double-click or through the _onClick event on submit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameSlotView : UISelectable, ISubmitHandler {
    public GameSlotInfo info;
    public GameObject _emptySlotView;
    public GameObject _descriptionView;
    public GameObject _isCurrentSlot;

    public Text _title;
    public Text _date;
    public Text _currentLevel;
    public Text _currentGameState;
    public Text _gameDifficulty;
    public Text _time;
    public Text _stats;
    public Image _vignette;

    public UnityEvent _onClick;
    public UnityEvent _onDeleteClick;

    private UISelectableSfx _selectableSFX;

    protected override void Start() {
        base.Start();
        Refresh();
        _selectableSFX = GetComponent<UISelectableSfx>();

        // The slot matching the saved current slot takes focus when the list first appears.
        if (info._id == UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot) {
            EventSystem.current.SetSelectedGameObject(gameObject);
        }
        
    }
    
    protected override void OnEnable() {
        base.OnEnable();
        UnitySingleton<GlobalGameManager>.Instance.OnSlotDeleted += OnSlotDeleted;
        UnitySingleton<GlobalGameManager>.Instance.OnSlotSelected += OnSlotSelected;
    }

    protected override void OnDisable() {
        base.OnDisable();
        // GlobalGameManager may already be gone at teardown, so unsubscribing is guarded.
        if (UnitySingleton<GlobalGameManager>.IsAvailable()) {
            UnitySingleton<GlobalGameManager>.Instance.OnSlotDeleted -= OnSlotDeleted;
            UnitySingleton<GlobalGameManager>.Instance.OnSlotSelected -= OnSlotSelected;
        }
    }

    /// <summary>
    /// Only the view whose id matches the deleted slot removes itself.
    /// </summary>
    private void OnSlotDeleted(int slot) {
        if (slot == info._id) {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Any slot selection refreshes every view, whatever slot number is passed.
    /// </summary>
    private void OnSlotSelected(int slot) {
        Refresh();
    }

    public void DeleteSlot() {
        UnitySingleton<UIPopupManager>.Instance.OpenPopup("PU_DELETESAVE_TITLE", "PU_DELETESAVE_MSG", "UI_DELETE", OnDeleteConfirmed, "PU_CANCEL", OnDeleteCanceled, UIPopupManager.PopUpType.Normal);
    }

    private void OnDeleteConfirmed() {
        UnitySingleton<GlobalGameManager>.Instance.DeleteGameSlot(info);
    }

    private void OnDeleteCanceled() {
        EventSystem.current.SetSelectedGameObject(gameObject);
    }

    /// <summary>
    /// The selection is saved before continuing. An id not among the saved slots is selected and
    /// saved but not continued.
    /// </summary>
    public void LoadSlot() {
        UnitySingleton<GlobalGameManager>.Instance.SelectGameSlot(info);
        UnitySingleton<GlobalGameManager>.Instance.Save();
        if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.AllGameSlot.Contains(info._id)) {
            UnitySingleton<GlobalGameManager>.Instance.Continue();
        }   
    }

    public void Refresh() {
        if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.AllGameSlot.Contains(info._id)) {
            _descriptionView.SetActive(true);
            _emptySlotView.SetActive(false);

            LevelDescription description = UnitySingleton<GlobalGameManager>.Instance._levels[info._gameData._currentLevel];
            // The level name and vignette are set only when the level is found, and keep their
            // previous values otherwise.
            if (description != null) {
                _currentLevel.text = UnitySingleton<GlobalGameManager>.Instance._levels.GetName(info._gameData._currentLevel);
                _vignette.sprite = description._vignetteLoadGame;
            }
            // The difficulty label's text key is built by appending the difficulty's numeric
            // value. A note is appended when the difficulty was changed.
            _gameDifficulty.text = string.Format(UnitySingleton<LocalizationManager>.Instance.GetText("UI_GAMESLOT_DIFFICULTY"), UnitySingleton<LocalizationManager>.Instance.GetText("UI_GAMESLOT_DIFFICULTY_" + ((int) info._gameData._gameDifficulty)));
            if(info._gameData._difficultyChanged) _gameDifficulty.text += " " + UnitySingleton<LocalizationManager>.Instance.GetText("UI_GAMESLOT_DIFFICULTYCHANGED");

            _time.text = string.Format(UnitySingleton<LocalizationManager>.Instance.GetText("UI_GAMESLOT_TIME"), Helper.TimeToString(info._gameData._currentStatistics._time));
            _stats.text = string.Format(UnitySingleton<LocalizationManager>.Instance.GetText("UI_GAMESLOT_STATS"), info._gameData._currentStatistics._KO.ToString(), info._gameData._currentStatistics._hits.ToString());
        } else {
            _descriptionView.SetActive(false);
            _emptySlotView.SetActive(true);
        }
    }

    private void OnDelete(bool deleted) {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    /// <summary>
    /// _onClick runs only when the submitted object is this view.
    /// </summary>
    public void OnSubmit(BaseEventData data) {
        if (data.selectedObject == gameObject) {
            _onClick.Invoke();
           
        }
    }

    /// <summary>
    /// Plays the navigation sound, then loads the slot.
    /// </summary>
    protected override void OnDoubleClick() {
        _selectableSFX.PlayNavigationSFX();
        LoadSlot();
        
    }
}
