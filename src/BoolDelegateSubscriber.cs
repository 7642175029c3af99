/// <summary>
/// Subscriber entry that carries a GameEventManager.BoolEvent callback.
/// </summary>
public class BoolDelegateSubscriber : DelegateSubscriber
{
    public GameEventManager.BoolEvent Callback;
}
