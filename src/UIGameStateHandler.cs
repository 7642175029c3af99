/*
 * A singleton that shows or hides the player GUI on each game state change, using a bit mask of
 * the states that allow it.
 */
using UnityEngine;

public class UIGameStateHandler : UnitySingleton<UIGameStateHandler>
{
    [BitMask(typeof(GameState))]
    public int gameStateUIEnabled;
    public bool playerGUIEnabled { get; private set; }

    public GameObject playerGUIGameObject;

    public override void Init()
    {
        base.Init();
        // Starts in step with the object's current active state.
        playerGUIEnabled = playerGUIGameObject.activeSelf;
        GameEventManager.OnChangeGameState += OnChangeGameState;
    }

    private void OnDestroy()
    {
        GameEventManager.OnChangeGameState -= OnChangeGameState;
    }

    private void OnChangeGameState(GameState previousGameState, GameState nextGameState)
    {
        // Each state owns bit (int)state; for example, state value 3 tests the bit worth 8.
        if ((gameStateUIEnabled & (1 << (int)nextGameState)) != 0)
        {
            SetPlayerGUIState(true);
        }
        else
        {
            SetPlayerGUIState(false);
        }
    }

    public void SetPlayerGUIState(bool enable)
    {
        playerGUIGameObject.SetActive(enable);
        // Updated together with SetActive so playerGUIEnabled matches the object.
        playerGUIEnabled = enable;
    }
}
