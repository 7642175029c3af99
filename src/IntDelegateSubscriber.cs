/// <summary>
/// Subscriber entry that carries a GameEventManager.IntEvent callback.
/// </summary>
public class IntDelegateSubscriber : DelegateSubscriber
{
    public GameEventManager.IntEvent Callback;
}
