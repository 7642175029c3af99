/*
 * Three generic variants, taking zero, one and two trigger arguments, of a subscriber list. On
 * each OnTrigger it calls one shared TriggerCallback for every listed subscriber. Each subscriber
 * carries its own Unsubscribed and WantToUnsubscribe flags. Unsubscribe only marks the subscriber,
 * and the next OnTrigger removes it instead of calling it, so callbacks can unsubscribe during a
 * trigger without breaking the loop.
 */
using System.Collections.Generic;

public class EmbeddedDelegateManager<T> where T : DelegateSubscriber
{
    private List<T> _subscribers = new List<T>();

    public delegate void TriggerCallback(T subscriber);
    private TriggerCallback _callback;

    public EmbeddedDelegateManager(TriggerCallback callback)
    {
        _callback = callback;
    }

    public void Subscribe(T subscriber)
    {
        // A subscriber is added only when its Unsubscribed flag is true. Subscribing again while
        // it is listed, even if it is marked for removal, only clears the flags, so it is kept
        // once and never duplicated.
        if (subscriber.Unsubscribed)
            _subscribers.Add(subscriber);

        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    public void Unsubscribe(T subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    public void OnTrigger()
    {
        // Walking backwards lets RemoveAt(i) skip no entry. Subscribers added by a callback land
        // past i and are not called in this pass. Callbacks run in reverse subscription order.
        for (int i = _subscribers.Count - 1; i >= 0; i--)
        {
            T sub = _subscribers[i];
            if (sub.WantToUnsubscribe)
            {
                // The flags are reset on removal so that a later Subscribe adds the subscriber to
                // the list again.
                _subscribers.RemoveAt(i);
                sub.WantToUnsubscribe = false;
                sub.Unsubscribed = true;
            }
            else
            {
                _callback(sub);
            }
        }
    }
}
/// <summary>
/// Same scheme as above, with one argument passed unchanged to every callback.
/// </summary>
public class EmbeddedDelegateManager<T, P0> where T : DelegateSubscriber
{
    private List<T> _subscribers = new List<T>();

    public delegate void TriggerCallback(T subscriber, P0 param0);
    private TriggerCallback _callback;

    public EmbeddedDelegateManager(TriggerCallback callback)
    {
        _callback = callback;
    }

    public void Subscribe(T subscriber)
    {
        if (subscriber.Unsubscribed)
            _subscribers.Add(subscriber);

        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    public void Unsubscribe(T subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    public void OnTrigger(P0 param0)
    {
        for (int i = _subscribers.Count - 1; i >= 0; i--)
        {
            T sub = _subscribers[i];
            if (sub.WantToUnsubscribe)
            {
                _subscribers.RemoveAt(i);
                sub.WantToUnsubscribe = false;
                sub.Unsubscribed = true;
            }
            else
            {
                _callback(sub, param0);
            }
        }
    }
}
/// <summary>
/// Same scheme again, with two arguments passed to every callback.
/// </summary>
public class EmbeddedDelegateManager<T, P0, P1> where T : DelegateSubscriber
{
    private List<T> _subscribers = new List<T>();

    public delegate void TriggerCallback(T subscriber, P0 param0, P1 param1);
    private TriggerCallback _callback;

    public EmbeddedDelegateManager(TriggerCallback callback)
    {
        _callback = callback;
    }

    public void Subscribe(T subscriber)
    {
        if (subscriber.Unsubscribed)
            _subscribers.Add(subscriber);

        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    public void Unsubscribe(T subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    public void OnTrigger(P0 param0, P1 param1)
    {
        for (int i = _subscribers.Count - 1; i >= 0; i--)
        {
            T sub = _subscribers[i];
            if (sub.WantToUnsubscribe)
            {
                _subscribers.RemoveAt(i);
                sub.WantToUnsubscribe = false;
                sub.Unsubscribed = true;
            }
            else
            {
                _callback(sub, param0, param1);
            }
        }
    }
}
