/// <summary>
/// Holds the flags DelegateManager reads. A new instance starts unsubscribed, with no pending
/// removal.
/// </summary>
public class DelegateSubscriber
{
    public bool WantToUnsubscribe;
    public bool Unsubscribed = true;
}
