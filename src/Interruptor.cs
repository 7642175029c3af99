/*
 * Holds an on/off state and raises SwitchOn or SwitchOff when it changes; receivers and combining
 * interruptors listen to these events. Awake resets to the serialized initial state. It then
 * subscribes that reset to the game reset of the owning gameplay object, looked up from the
 * hierarchy if unset, or else to the global delegate manager. OnDestroy undoes the same
 * subscription.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Interruptor : MonoBehaviour
{
	/// <summary>
	/// When set, TurnOn and TurnOff raise their event even if the state already matches.
	/// </summary>
	public bool _multipleActivation = false;

	[SerializeField]
	private bool initialState;

	private bool state = false;
	public bool State
	{
		get { return this.state; }
	}

	// Events
	public event System.Action OnReset;
	public event System.Action SwitchOn;
	public event System.Action SwitchOff;

	[SerializeField][HideInInspector]
	private GameplayObjectOwner _owner;

	private GameEventDelegateSubscriber _onGameResetDS = new GameEventDelegateSubscriber();

    // GameObject methods
    // - - -
    protected virtual void Awake()
    {
		this.Reset();

		if( _owner == null )
		{
			GameObject goOwner = Helper.GetGameplayObjectOwner(this.gameObject);
			if( goOwner )
			{
				_owner = goOwner.GetComponent<GameplayObjectOwner>();
			}
		}

		_onGameResetDS.Callback = Reset;
		if( _owner != null )
		{
			_owner.OnGameResetDM.Subscribe(_onGameResetDS);
		}
		else if(UnitySingleton<DelegateManager>.IsAvailable())
		{
			DelegateManager.Instance.SubscribeOnGameReset(_onGameResetDS);
		}
    }

	protected virtual void OnDestroy()
	{
		if( _owner != null )
		{
			_owner.OnGameResetDM.Unsubscribe(_onGameResetDS);
		}
		else if(UnitySingleton<DelegateManager>.IsAvailable())
		{
			DelegateManager.Instance.UnsubscribeOnGameReset(_onGameResetDS);
		}
	}

	// - - -
	public void TurnOn ()
	{
		if(!this.state || _multipleActivation)
		{
			this.state = true;

			//var activate all systems bound with the interrupter
			if (SwitchOn != null)
				SwitchOn ();
		}
	}

	// - - -
	public void TurnOff ()
	{
		if (this.state || _multipleActivation)
		{
			this.state = false;

			//var deactivate all systems bound with the interrupter
			if (SwitchOff != null)
				SwitchOff ();
		}
	}

	/// <summary>
	/// Raises the switch event for the move to initialState before assigning it, then raises
	/// OnReset. Example: with state false and initialState true, it calls TurnOn, which sets state
	/// to true and raises SwitchOn.
	/// </summary>
	private void Reset ()
	{
		// Turn On/Off depending of initial state change
		if (this.state != this.initialState)
		{
			if (!this.state)
				TurnOn ();
			else
				TurnOff ();
		}
		this.state = this.initialState;

		if (OnReset != null)
			OnReset ();
	}
}
