/// <summary>
/// Subscriber entry that carries a GameEventManager.GameEvent callback.
/// </summary>
public class GameEventDelegateSubscriber : DelegateSubscriber
{
    public GameEventManager.GameEvent Callback;
}
