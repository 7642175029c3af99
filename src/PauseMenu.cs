using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PauseMenu : UnitySingleton<PauseMenu>
{
    private const int maxLine = 3;
    private const int bestCountPerLine = 5;

    public GameObject ResumeButton;
    public GameObject restartButton;
    public Text debugStateText;
    public Text debugCommandDescriptionText;
    public Text FPSText;
    public EventSystem eventSystem;
    public UIMenuGroup menuPause;
    public UIMenuGroup menuControl;
    public UIMenuGroup menuOptions;
    private Canvas _canvas;
    private BlurOptimized _blurEffect;
    public Shader _blurShader;
    private EventSystem lastEventSystem;

    private bool initializing;
    private string _debugCommandsDescriptionString = "Press L1 and R1 to show debug menu";

    private void Start()
    {
        initializing = true;

        _canvas = GetComponentInChildren<Canvas>();
        _canvas.enabled = true;

        enabled = false;

        initializing = false;
    }

    private void OnEnable()
    {
        if (_canvas == null) return;

        _blurEffect = Camera.main.gameObject.AddComponent<BlurOptimized>();
        _blurEffect.blurShader = _blurShader;

        _canvas.gameObject.SetActive(true);

        if (UnitySingleton<SoundManager>.IsAvailable())
            UnitySingleton<SoundManager>.Instance.Pause = true;

        UpdateDebugButtonState(UnitySingleton<DebugManager>.Instance.enabled);

        if (EventSystem.current != eventSystem && EventSystem.current != null)
        {
            lastEventSystem = EventSystem.current;
            lastEventSystem.gameObject.SetActive(false);
        }

        eventSystem.gameObject.SetActive(true);

        if(menuControl.gameObject.activeInHierarchy)
            menuControl.Cancel();

        if (menuOptions.gameObject.activeInHierarchy)
            menuOptions.Cancel();

        menuPause.ForceClose();
        menuPause.Open(true, null);

        if (restartButton != null)
            restartButton.SetActive(UnitySingleton<GameManager>.Instance.CanReset());

        eventSystem.SetSelectedGameObject(ResumeButton, new BaseEventData(eventSystem));
        GameEventManager.GamePause(true);
    }

    private void Update()
    {
        if (menuPause.gameObject.activeInHierarchy && !UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen() && EventSystem.current != null && UnitySingleton<InputControlManager>.Instance.GUICancelWasPressed())
            ResumeByCancelButton();
    }

    private void OnDisable()
    {
        if (UIMenuGroup._currentGroup != null)
            UIMenuGroup._currentGroup.Close(null);

        if (UIMenuGroup._currentGroup != null && UIMenuGroup._currentGroup.name != "DebugMenu")
            UIMenuGroup._currentGroup.ForceClose();

        eventSystem.SetSelectedGameObject(null, new BaseEventData(eventSystem));
        eventSystem.gameObject.SetActive(false);
        _canvas.gameObject.SetActive(false);

        if (lastEventSystem != null)
            lastEventSystem.gameObject.SetActive(true);

        Destroy(_blurEffect);

        if (UnitySingleton<SoundManager>.IsAvailable() && !initializing)
            UnitySingleton<SoundManager>.Instance.Pause = false;
        
        GameEventManager.GamePause(false);
    }

    public void ConfirmGoToMainMenu()
    {
        string bodyKey = (UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Story || UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Speedrun)
                         && UnitySingleton<GameManager>.Instance.gameState == GameState.Arena && UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.Paused ? "PU_MAINMENU_WARNING_DESC" : "PU_MAINMENU_DESC";
        UnitySingleton<UIPopupManager>.Instance.OpenPopup("UI_MAINMENU", bodyKey, "UI_QUIT", GoToMainMenu, "PU_CANCEL", null, UIPopupManager.PopUpType.Normal);
    }

    private void GoToMainMenu()
    {
        UnitySingleton<GlobalGameManager>.Instance.GoToMainMenu();
    }

    public void ConfirmRestart()
    {
        UnitySingleton<UIPopupManager>.Instance.OpenPopup("UI_RESTART", "PU_RESTART_DESC", "UI_RESTART", Restart, "PU_CANCEL", null, UIPopupManager.PopUpType.Normal);
    }

    private void Restart()
    {
        UnitySingleton<GameManager>.Instance.Reset();
    }

    public void ExitGame()
    {
#if UNITY_EDITOR
        UnityEditor.EditorApplication.isPlaying = false;
#else
        Application.Quit();
#endif
    }

    public void ResumeByStartButton()
    {
        UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Cancel);

        while (UIMenuGroup._currentGroup.name != "PauseMenu")
        {
            UIMenuGroup._currentGroup.InstantClose();
        }

        Resume();
    }

    private void ResumeByCancelButton()
    {
        UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Cancel);

        Resume();
    }

    public void Resume()
    {
        enabled = false;
    }

    public void UpdateDebugButtonState(bool enableState)
    {
        if (enableState)
        {
            debugStateText.text = "Disable Debug";
            debugCommandDescriptionText.text = _debugCommandsDescriptionString;
        }
        else
        {
            debugStateText.text = "Enable Debug";
            debugCommandDescriptionText.text = string.Empty;
        }
    }

    public void ToggleDebugCommand()
    {
    }

    public void SetBlurActive(bool active)
    {
        if(_blurEffect != null)
        _blurEffect.enabled = active;
    }

    public override bool IsDontDestroyOnLoad()
    {
        return false;
    }
}
