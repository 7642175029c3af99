/// <summary>
/// Subscriber entry that carries a GameEventManager.IntPawnEvent callback.
/// </summary>
public class IntPawnDelegateSubscriber : DelegateSubscriber
{
    public GameEventManager.IntPawnEvent Callback;
}
