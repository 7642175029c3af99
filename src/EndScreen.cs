/*
 * Drives the end-of-story screen. It listens for game-state changes and, when the current slot's
 * next level is missing or is "BERNARD" in a non-demo build, starts the Invasion or Rebel ending
 * depending on the previous state. StartEnd reopens the menu group, picks either the ranking view
 * or the easy-difficulty or difficulty-changed notice, records the ending and plays the matching
 * animation. A coroutine later re-enables the submit button and sets a flag, after which submit
 * returns to the main menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

[RequireComponent(typeof(Canvas))]
public class EndScreen : UnitySingleton<EndScreen> {
    public RankingView _rankingView        = null;
    private Canvas _canvas                  = null;
    private Animator _animator              = null;
    private UIMenuGroup _menuGroup          = null;
    public float _timeToShowMainMenu        = 0f;
    private bool _mainMenuReady             = false;

    public GameObject _congrats                         = null;
    public GameObject _gameOver                         = null;
    public GameObject _easyDifficulty                   = null;
    public GameObject _difficultyChanged                = null;

    public EventSystem _eventSystem;

    /// <summary>
    /// Subscribes to state changes and disables the component so Update does not run until StartEnd
    /// enables it; OnDestroy removes the subscription.
    /// </summary>
    public override void Init() {
        GameEventManager.OnChangeGameState                          += OnChangeGameState;

        _canvas                                                     = GetComponent<Canvas>();
        _animator                                                   = GetComponent<Animator>();
        _menuGroup                                                  = GetComponent<UIMenuGroup>();
        if(_rankingView != null)
        {
            _rankingView.gameObject.SetActive(false);
        }

        if (_easyDifficulty != null)
        {
            _easyDifficulty.gameObject.SetActive(false);
        }

        if (_difficultyChanged != null)
        {
            _difficultyChanged.gameObject.SetActive(false);
        }

        enabled = false;

    }

    void OnDestroy() {
        GameEventManager.OnChangeGameState                           -= OnChangeGameState;
    }

    void OnChangeGameState(GameState previous, GameState next) {
        if (GlobalGameManager.Instance.CurrentGameSlot != null) {
            LevelDescription _next                                  = GlobalGameManager.Instance._levels.GetNext(GlobalGameManager.Instance.CurrentGameSlot._gameData._currentLevel);
            // With no slot nothing happens, and previous states other than the two listed are
            // ignored.
            if (_next == null || _next.ID == "BERNARD") {
                if (!Tweakables.instance.buildParameters.IsBuildDemo()) {
                    if (previous == GameState.MothershipCutsceneInvasion) {
                        StartEnd(GameEnding.Invasion);
                    } else if (previous == GameState.Outro) {
                        StartEnd(GameEnding.Rebel);
                    }
                }
            }
        }
    }

    private void StartEnd(GameEnding ending) {
        if (_canvas != null) {
            UIMenuGroup.isEndMenuOpening                            = true;
            GameManager.Instance.gameSubState                 = GameSubState.RankingView;
            // ForceClose, ForceCompleteOpen and Open run in that order to put the group into an
            // open state from whatever state it had.
            _menuGroup.ForceClose();
            _menuGroup.ForceCompleteOpen();
            _menuGroup.Open(false);
            // Submit stays inactive until UpdateEnd re-enables it after _timeToShowMainMenu.
            GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Submit, UIMenuInputLayout.EInputState.Inactive);
            _canvas.enabled                                         = true;
            enabled                                                 = true;

            if (GlobalGameManager.Instance.CurrentGameSlot != null) {
                // Ranking is shown only for a slot whose difficulty never changed and isn't Easy;
                // Easy shows the easy notice and a changed difficulty shows its notice, both with
                // game over in place of congrats.
                if (!GlobalGameManager.Instance.CurrentGameSlot._gameData._difficultyChanged) {
                    if (GlobalGameManager.Instance.CurrentGameSlot._gameData._gameDifficulty != GameDifficulty.Easy) {
                        _rankingView.InitView(GlobalGameManager.Instance.CurrentGameSlot._gameData._currentStatistics, ending, GlobalGameManager.Instance.CurrentGameSlot._gameData._gameDifficulty);
                        _rankingView.gameObject.SetActive(true);
                    } else {
                        if (_easyDifficulty != null) {
                            _easyDifficulty.SetActive(true);
                            _gameOver.SetActive(true);
                            _congrats.SetActive(false);
                        }
                    }
                } else {
                    if (_difficultyChanged != null) {
                        _difficultyChanged.SetActive(true);
                        _gameOver.SetActive(true);
                        _congrats.SetActive(false);
                    }
                }
            } else {
                // Without a slot, rankings come from ScoreManager's statistics and the current
                // difficulty.
                _rankingView.InitView(ScoreManager.Instance._currentStatistics, ending, GameManager.Instance.CurrentDifficulty);
                _rankingView.gameObject.SetActive(true);
            }

            GlobalGameManager.Instance.FinishStory(ending);
            if (ending == GameEnding.Invasion) {
                _animator.Play("Invasion");
            } else {
                _animator.Play("Rebel");
            }

            StartCoroutine(UpdateEnd());
        }
    }

    private IEnumerator UpdateEnd() {
        // Until this wait ends _mainMenuReady stays false, so Update ignores submit.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(_timeToShowMainMenu));
        GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Submit, UIMenuInputLayout.EInputState.Normal);
        _mainMenuReady                                              = true;
        _eventSystem.gameObject.SetActive(true);
        // Selects this object so the event system has a selection when submit becomes live.
        _eventSystem.SetSelectedGameObject(gameObject);
        UIMenuGroup.isEndMenuOpening = false;
    }

    private void OnEnable()
    {
        GameManager.Instance.gameSubState                        = GameSubState.EndScreen;
    }

    private void OnDisable()
    {
        if(GameManager.Instance.gameSubState == GameSubState.EndScreen)
        {
            GameManager.Instance.gameSubState                    = GameSubState.Normal;
        }
    }

    private void Update()
    {
        // Only after UpdateEnd has run: submit with no popup open goes to the main menu.
        if (_mainMenuReady && EventSystem.current != null && !UIPopupManager.Instance.IsPopUpOpen() && InputControlManager.Instance.GUISubmitWasPressed(false))
        {
            GlobalGameManager.Instance.GoToMainMenu();
        }
    }
}
