using UnityEngine;

/// <summary>
/// Shows or hides its own GameObject. It stays subscribed while inactive, so it can turn itself
/// back on.
/// </summary>
public class ActivableReceiver : Receiver {
    public bool activeOnSwitchOn = true;

    protected override void Awake()
    {
        // Subscribed in Awake, not OnEnable, because SetActive calls OnEnable and OnDisable on
        // this object.
        interruptor.SwitchOn += OnSwitchOn;
        interruptor.SwitchOff += OnSwitchOff;

        // Starts in the off look; when activeOnSwitchOn is true the object is turned inactive in
        // its own Awake.
        gameObject.SetActive(!activeOnSwitchOn);

        base.Awake();
    }
    
    protected override void OnDestroy()
    {
		interruptor.SwitchOn -= OnSwitchOn;
		interruptor.SwitchOff -= OnSwitchOff;
        
        base.OnDestroy();
    }

    protected override void OnEnable()
    {
        // Do nothing OnEnable, to avoid stack overflow error
        // pool manager is handling all works anyway
    }

    protected override void OnDisable()
    {
		// Do nothing OnDisable, to avoid stack overflow error
		// pool manager is handling all works anyway
    }

    protected override void OnSwitchOn()
    {
        gameObject.SetActive(activeOnSwitchOn);

        base.OnSwitchOn();
    }

    protected override void OnSwitchOff()
    {
        gameObject.SetActive(!activeOnSwitchOn);

        base.OnSwitchOff();
    }

    protected override void OnReset()
    {
        gameObject.SetActive(!activeOnSwitchOn);

        base.OnReset();
    }
}
