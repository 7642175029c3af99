/*
 * Runs one in-game tutorial at a time, showing its localized description and either an animated
 * input icon or keyboard key text. Game state changes and resets decide whether tutorials are
 * checked at all. When they are, Update ends the current tutorial once it asks to end and starts
 * the first entry in tutos that is ready. A coroutine for each tutorial shows and animates the
 * screen while the tutorial wants its input visual. Device, gamepad type and layout events keep
 * the icon and key text in line with the current input.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class TutorialManager : UnitySingleton<TutorialManager>
{
	public GameObject _screen;
	public Text _text;
	public Image _image;
	public Text _keyboardKeyText;
    public TutoData[] tutos;

	CanvasGroup screenCanvasGroup;

    TutoData _currentTuto;
    /// <summary>
    /// Setting a different tutorial ends the old one, stops every coroutine on this object (its
    /// StartTuto loop among them) and hides the screen, then starts the new one. Assigning the same
    /// value does nothing.
    /// </summary>
    TutoData currentTuto
    {
        get
        {
            return _currentTuto;
        }
        set
        {
            if (_currentTuto != value)
            {
                if (_currentTuto != null)
                {
                    _currentTuto.EndTuto();
                    StopAllCoroutines();
                    _screen.SetActive(false);
                }
                _currentTuto = value;
                if (_currentTuto != null)
                {
                    _currentTuto.StartTuto();
                }
            }
        }
    }

	public override void Init()
	{
        base.Init();
		screenCanvasGroup = _screen.GetComponent<CanvasGroup>();
        GameEventManager.OnChangeGameState += OnChangeGameState;
        GameEventManager.OnGameReset += HandleOnGameReset;
        GameEventManager.OnControlDeviceTypeChanged += OnControlDeviceTypeChanged;
        GameEventManager.OnInputGamepadTypeSwitched += OnInputGamepadTypeSwitched;
        SettingsManager.Instance.Data._inputSettings.OnGamepadLayoutChanged += OnGamepadLayoutChanged;
        // Applies the current device once, so the image and key text are right before any event
        // fires.
        OnControlDeviceTypeChanged(UnitySingleton<InputControlManager>.Instance.currentInputDeviceType);
    }

    void OnDestroy()
    {
        GameEventManager.OnChangeGameState -= OnChangeGameState;
        GameEventManager.OnGameReset -= HandleOnGameReset;
        GameEventManager.OnControlDeviceTypeChanged -= OnControlDeviceTypeChanged;
        GameEventManager.OnInputGamepadTypeSwitched -= OnInputGamepadTypeSwitched;
        SettingsManager.Instance.Data._inputSettings.OnGamepadLayoutChanged -= OnGamepadLayoutChanged;
    }

	void OnChangeGameState(GameState previous, GameState next)
	{
        CheckForTutos();
    }

    void OnControlDeviceTypeChanged(InputControlManager.EControlInputDeviceType newDeviceType)
    {
        // A gamepad shows the icon image and any other device the keyboard key text. The sprite is
        // the first frame for the current gamepad layout.
        _image.gameObject.SetActive(newDeviceType == InputControlManager.EControlInputDeviceType.Gamepad);
        if (currentTuto != null && currentTuto.iconAnim != null && currentTuto.iconAnim.GetFrames(SettingsManager.Instance.Data._inputSettings.GamepadLayout).Length > 0)
        {
            _image.sprite = currentTuto.iconAnim.GetFrames(SettingsManager.Instance.Data._inputSettings.GamepadLayout)[0];
        }
        _keyboardKeyText.gameObject.SetActive(newDeviceType != InputControlManager.EControlInputDeviceType.Gamepad);
    }

    void OnInputGamepadTypeSwitched()
    {
        if (currentTuto != null && currentTuto.iconAnim != null && currentTuto.iconAnim.GetFrames(SettingsManager.Instance.Data._inputSettings.GamepadLayout).Length > 0)
        {
            _image.sprite = currentTuto.iconAnim.GetFrames(SettingsManager.Instance.Data._inputSettings.GamepadLayout)[0];
        }
    }

    void OnGamepadLayoutChanged(GamepadLayout layout)
    {
        _image.gameObject.SetActive(UnitySingleton<InputControlManager>.Instance.currentInputDeviceType == InputControlManager.EControlInputDeviceType.Gamepad);
        // Uses the layout passed in rather than the one read from settings.
        if (currentTuto != null && currentTuto.iconAnim != null && currentTuto.iconAnim.GetFrames(layout).Length > 0)
        {
            _image.sprite = currentTuto.iconAnim.GetFrames(layout)[0];
        }
        _keyboardKeyText.gameObject.SetActive(UnitySingleton<InputControlManager>.Instance.currentInputDeviceType != InputControlManager.EControlInputDeviceType.Gamepad);
    }

    void HandleOnGameReset()
    {
        // Clears the current tutorial first, so its EndTuto runs before every tutorial resets its
        // own state.
        currentTuto = null;
        for (int i = 0; i < tutos.Length; i++)
        {
            tutos[i].OnGameReset();
        }
        CheckForTutos();
    }

    void CheckForTutos()
    {
        // Tutorials are checked only against an arena boss named "Law", below Hard difficulty, in
        // Story or Practice mode. The flag is recomputed on every state change and reset.
        if (UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena) != null
       && UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).pawnName == "Law"
       && UnitySingleton<GameManager>.Instance.CurrentDifficulty != GameDifficulty.Hard
       && (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Story || UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Practice))
        {
            checkForTutos = true;
        }
        else
        {
            checkForTutos = false;
        }
    }

    /// <summary>
    /// When false, Update skips all tutorial work, but a tutorial that is already running is not
    /// ended.
    /// </summary>
    bool checkForTutos;

    void Update()
    {
        if (!checkForTutos) return;
        if (currentTuto != null && currentTuto.ShouldEndTuto())
        {
            currentTuto = null;
        }
        if (currentTuto == null)
        {
            // The order of tutos is the priority: the first one ready to start wins.
            for (int i = 0; i < tutos.Length; i++)
            {
                if (tutos[i].ShouldStart())
                {
                    currentTuto = tutos[i];
                    StartCoroutine(StartTuto());
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Loops until the tutorial asks to end. Each pass waits for ShouldShowInputVisual, shows the
    /// screen and text, animates the icon while the visual is wanted, and then hides the screen.
    /// </summary>
    IEnumerator StartTuto()
    {
        while (!currentTuto.ShouldEndTuto())
        {
            while (!currentTuto.ShouldShowInputVisual())
            {
                yield return new WaitForEndOfFrame();
            }
            _screen.SetActive(true);
            _text.text = UnitySingleton<LocalizationManager>.Instance.GetText(currentTuto.description);
            int currentFrame = 0;
            _image.sprite = currentTuto.iconAnim.GetFrames(SettingsManager.Instance.Data._inputSettings.GamepadLayout)[currentFrame];

            // Looks up the keyboard binding of the icon's action and turns mouse button names into
            // readable labels.
            _keyboardKeyText.text = Rephrase(UnitySingleton<InputControlManager>.Instance.GetKeyboardMcActionInputBindingDescription(
                    UnitySingleton<InputControlManager>.Instance.GetKeyboardMcAction(currentTuto.iconAnim.correspondingMcAction)));
            while (currentTuto.ShouldShowInputVisual())
            {
                // The screen dims to 0.3 alpha when the tutorial doesn't ask for full opacity.
                screenCanvasGroup.alpha = currentTuto.ShouldBeFullOpacity() ? 1f : 0.3f;
                // At fps 10, each frame lasts 0.1 s, and the index wraps at the frame count: with
                // 4 frames it runs 0,1,2,3,0. An fps of 0 or less keeps the first frame and only
                // waits a frame.
                if (_currentTuto.iconAnim.fps > 0)
                {
                    yield return new WaitForSeconds(1f / currentTuto.iconAnim.fps);
                    currentFrame++;
                    currentFrame %= currentTuto.iconAnim.GetFrames(SettingsManager.Instance.Data._inputSettings.GamepadLayout).Length;
                    _image.sprite = currentTuto.iconAnim.GetFrames(SettingsManager.Instance.Data._inputSettings.GamepadLayout)[currentFrame];
                }
                else
                {
                    yield return new WaitForEndOfFrame();
                }
            }
            _screen.SetActive(false);
        }
    }

    /// <summary>
    /// Maps the three mouse button names to spelled-out labels. Any other binding text is returned
    /// unchanged.
    /// </summary>
    string Rephrase(string text)
	{
		switch (text)
		{
		case "LeftButton":
			return "Left Mouse Button";
		case "RightButton":
			return "Right Mouse Button";
		case "MiddleButton":
			return "Middle Mouse Button";
		default:
			return text;
		}
	}
}
