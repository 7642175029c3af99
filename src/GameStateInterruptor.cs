/*
 * Turns on when a game state change's second state argument equals requiredGameState. Turns off
 * when a change to another state is requested while the game manager's current state is
 * requiredGameState. Both static events are subscribed in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class GameStateInterruptor : Interruptor {

    public GameState requiredGameState;

    protected override void Awake()
    {
        base.Awake();

        GameEventManager.OnChangeGameState += OnChangeGameState;
        GameEventManager.OnRequestChangeGameState += OnRequestChangeGameState;
    }

    protected override void OnDestroy()
    {
        GameEventManager.OnChangeGameState -= OnChangeGameState;
        GameEventManager.OnRequestChangeGameState -= OnRequestChangeGameState;

        base.OnDestroy();
    }

    void OnChangeGameState(GameState arg1, GameState arg2)
    {
        if (arg2 == this.requiredGameState)
        {
            TurnOn();
        }
    }

    void OnRequestChangeGameState(GameState arg1)
    {
        if (GameManager.Instance.gameState == this.requiredGameState && arg1 != this.requiredGameState)
        {
            TurnOff();
        }
    }
}
