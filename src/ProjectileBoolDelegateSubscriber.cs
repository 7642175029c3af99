/// <summary>
/// Subscriber entry whose Callback receives a projectile and a bool when the matching event fires.
/// </summary>
public class ProjectileBoolDelegateSubscriber : DelegateSubscriber
{
    public GameEventManager.ProjectileBoolEvent Callback;
}
