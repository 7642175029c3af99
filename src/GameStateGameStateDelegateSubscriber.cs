/*
 * Subscriber entry that carries a callback taking two GameState values.
 */
using System;

public class GameStateGameStateDelegateSubscriber : DelegateSubscriber
{
    public Action<GameState, GameState> Callback;
}
