/*
 * Subscriber entry that carries a callback taking a GameSequenceType.
 */
using System;

public class GameSequenceTypeDelegateSubscriber : DelegateSubscriber
{
    public Action<GameSequenceType> Callback;
}
