/// <summary>
/// Holds the float callback that DelegateManager invokes when the full-HP-regeneration event fires.
/// </summary>
public class FloatDelegateSubscriber : DelegateSubscriber
{
    public GameEventManager.FloatEvent Callback;
}
