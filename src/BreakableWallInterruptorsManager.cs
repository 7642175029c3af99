/*
 * Mirrors a sibling BreakableWall's break, regenerating and regenerate events onto three optional
 * Interruptor switches, so that each phase turns its own switch on and the switch of the phase
 * before it off. Awake builds one subscriber per event and registers it, and OnDestroy unregisters
 * those same subscriber objects, so they must stay the instances that were registered.
 */
using UnityEngine;

[RequireComponent(typeof(BreakableWall))]
public class BreakableWallInterruptorsManager : MonoBehaviour
{
    /// <summary>
    /// Fetched in Awake; OnDestroy uses it without a null check, relying on RequireComponent to
    /// keep a BreakableWall on this object.
    /// </summary>
    private BreakableWall breakableWall;
    public Interruptor breakInterruptor;
    public Interruptor regeneratingInterruptor;
    public Interruptor regenerateInterruptor;

    /// <summary>
    /// Kept as fields so that OnDestroy can hand back exactly the objects Awake subscribed.
    /// </summary>
    private GameEventDelegateSubscriber _onBreakSubscriber = new GameEventDelegateSubscriber();
    private GameEventDelegateSubscriber _onRegeneratingSubscriber = new GameEventDelegateSubscriber();
    private GameEventDelegateSubscriber _onRegenerateSubscriber = new GameEventDelegateSubscriber();

    void Awake()
    {
        breakableWall = GetComponent<BreakableWall>();

        _onBreakSubscriber.Callback = OnBreak;
        _onRegeneratingSubscriber.Callback = OnRegenerating;
        _onRegenerateSubscriber.Callback = OnRegenerate;

        breakableWall.OnBreakDM.Subscribe(_onBreakSubscriber);
        breakableWall.OnRegeneratingDM.Subscribe(_onRegeneratingSubscriber);
        breakableWall.OnRegenerateDM.Subscribe(_onRegenerateSubscriber);
    }

    void OnDestroy()
    {
        breakableWall.OnBreakDM.Unsubscribe(_onBreakSubscriber);
        breakableWall.OnRegeneratingDM.Unsubscribe(_onRegeneratingSubscriber);
        breakableWall.OnRegenerateDM.Unsubscribe(_onRegenerateSubscriber);
    }

    /// <summary>
    /// The phases run break, then regenerating, then regenerate; each handler switches its own
    /// interruptor on and the previous phase's one off, skipping any that are unassigned.
    /// </summary>
    void OnBreak()
    {
        if (breakInterruptor != null)
            breakInterruptor.TurnOn();
        if (regenerateInterruptor != null)
            regenerateInterruptor.TurnOff();
    }

    void OnRegenerating()
    {
        if (regeneratingInterruptor != null)
            regeneratingInterruptor.TurnOn();
        if (breakInterruptor != null)
            breakInterruptor.TurnOff();
    }

    void OnRegenerate()
    {
        if (regenerateInterruptor != null)
            regenerateInterruptor.TurnOn();
        if (regeneratingInterruptor != null)
            regeneratingInterruptor.TurnOff();
    }
}
