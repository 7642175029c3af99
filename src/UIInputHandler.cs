/*
 * Routes menu input each frame. After checking the game state and the pause, game-over and
 * debug-stats singletons, it toggles the debug menu on a bumper chord or F5, opens or resumes the
 * pause menu on the pause button, and closes the debug menus on Action2. While the debug menu is
 * open, the game-over menu is disabled and its earlier enabled state is kept in _onGameOver, which
 * is restored on close; that stored flag also blocks pausing.
 */
using UnityEngine;
using InControl;

public class UIInputHandler : UnitySingleton<UIInputHandler>
{
    private InputDevice _inputDevice;
    private bool _onGameOver;
    private bool _demoDebugMode;
    public bool menuEnabled
    {
        get
        {
            // True when the end screen, the pause menu or a debug menu is showing.
            return (UnitySingleton<GameManager>.IsAvailable() && UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.EndScreen) || (UnitySingleton<PauseMenu>.IsAvailable() && UnitySingleton<PauseMenu>.Instance.enabled) || (UnitySingleton<DebugMenuGUI>.IsAvailable() && (UnitySingleton<DebugMenuGUI>.Instance.enabled || UnitySingleton<DebugStatsMenu>.Instance.enabled));
        }
    }

    public override void Init()
    {
        base.Init();
        _inputDevice = InControl.InputManager.ActiveDevice;

        GameEventManager.OnEnableMainMenuDebug += OnEnableMainMenuDebug;
    }

    private void OnDestroy()
    {
        GameEventManager.OnEnableMainMenuDebug -= OnEnableMainMenuDebug;
    }

    private void OnEnableMainMenuDebug()
    {
        _demoDebugMode = true;
    }
    private void Update()
    {
        // Refreshed before the early returns so the latest active device is always read.
        _inputDevice = InControl.InputManager.ActiveDevice;

        if (!ShouldUpdateUIInputHandler())
        {
            return;
        }


        if (!UnitySingleton<PauseMenu>.IsAvailable() || !UnitySingleton<GameOverMenu>.IsAvailable() || !UnitySingleton<DebugStatsMenu>.IsAvailable())
        {
            return;
        }

        // DEBUG MENU :
        if (!UnitySingleton<GameOverMenu>.Instance.enabled || UnitySingleton<GameOverMenu>.Instance._isOpen)
        {
            if (!UnitySingleton<DebugStatsMenu>.Instance.enabled)
            {
                if (UnitySingleton<DebugManager>.Instance.enabled || UnitySingleton<DebugMenuGUI>.Instance.enabled || (UnitySingleton<DebugManager>.Instance.enabled && UnitySingleton<PauseMenu>.Instance.enabled))
                {
                    // One bumper must be held while the other was pressed this frame, in either
                    // order, so the chord fires once per press rather than every frame it is held.
                    if ((_inputDevice.LeftBumper.IsPressed && _inputDevice.RightBumper.WasPressed) || (_inputDevice.LeftBumper.WasPressed && _inputDevice.RightBumper.IsPressed) || Input.GetKeyDown(KeyCode.F5)) // important << >> in debug menu
                    {
                        if (!Tweakables.instance.buildParameters.IsBuildDemo())
                        {
                            // This check runs before Open or Close below, so DebugMenuGUI.enabled
                            // still reports the state before the toggle.
                            if (UnitySingleton<DebugMenuGUI>.Instance.enabled)
                            {
                                UnitySingleton<GameOverMenu>.Instance.enabled = _onGameOver;
                            }
                            else
                            {
                                // Saves the game-over menu's state and hides it while debug is
                                // open.
                                _onGameOver = UnitySingleton<GameOverMenu>.Instance.enabled;
                                UnitySingleton<GameOverMenu>.Instance.enabled = false;
                            }

                            if (UnitySingleton<DebugMenuGUI>.Instance.enabled)
                            {
                                UnitySingleton<DebugMenuGUI>.Instance.Close();
                            }
                            else
                            {
                                UnitySingleton<DebugMenuGUI>.Instance.Open();
                            }
                        }
                    }
                }
            }
        }

        // PAUSE MENU
        if (CanChangePauseMenuStatus() && UnitySingleton<InputControlManager>.Instance.UIPauseWasPressed())
        {
            if (UnitySingleton<PauseMenu>.Instance.enabled)
            {
                UnitySingleton<PauseMenu>.Instance.ResumeByStartButton();
            }
            else
            {
                // Pausing is refused during the end screen, while waiting for the fight to end,
                // and on game over.
                if(UnitySingleton<GameManager>.Instance.gameSubState != GameSubState.EndScreen
                    && UnitySingleton<GameManager>.Instance.gameSubState != GameSubState.WaitingFightEnd
                    && UnitySingleton<GameManager>.Instance.gameSubState != GameSubState.GameOver)
                {
                    UnitySingleton<PauseMenu>.Instance.enabled = true;
                }
            }
        }

        // Close Debug menu with B
        if (UnitySingleton<DebugStatsMenu>.Instance.enabled && (bool)_inputDevice.GetControl(InputControlType.Action2))
        {
            UnitySingleton<DebugStatsMenu>.Instance.Close();
            UnitySingleton<DebugMenuGUI>.Instance.Close();
        }
    }

    public bool ShouldUpdateUIInputHandler()
    {
        // Loading, the end screen, unfocused and transition sub-states, and the FreeWorldPart1 and
        // WingEndingCutscene states get no UI input.
        if (UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.Loading
            || UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.EndScreen
            || UnitySingleton<GameManager>.Instance.gameState == GameState.FreeWorldPart1
            || UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.NotFocused
            || UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.Transition
            || UnitySingleton<GameManager>.Instance.gameState == GameState.WingEndingCutscene
            )
        {
            return false;
        }

        return true;
    }

    public bool CanChangePauseMenuStatus()
    {
        // Blocked while the game-over or debug menus are up, and while a game-over state is stored
        // during debug.
        if (UnitySingleton<GameOverMenu>.Instance.enabled 
            || _onGameOver 
            || UnitySingleton<DebugStatsMenu>.Instance.enabled 
            || UnitySingleton<DebugMenuGUI>.Instance.enabled)
        {
            return false;
        }

        return true;
    }
}
