/*
 * Forwards the mothership choice UI's start, invasion and rebel events to the owning state machine
 * as the configured events. Handlers are attached on entering the state and detached on exit, so
 * the events are forwarded only while the state is active. Any event that is left unset is
 * skipped.
 */
using HutongGames.PlayMaker;

[ActionCategory("GameLogic")]
public class PMMothershipChoice : FsmStateAction
{
	public UIMothershipChoice _mothershipChoice;

	public FsmEvent onChoiceEvent;

	public FsmEvent onRebelEvent;

	public FsmEvent onInvasionEvent;

	public override void OnEnter()
	{
		if (_mothershipChoice != null)
		{
			_mothershipChoice.StartChoice += OnChoiceStart;
			_mothershipChoice.InvasionSelected += OnInvasionSelected;
			_mothershipChoice.RebelSelected += OnRebelSelected;
		}
		base.OnEnter();
	}

	private void OnChoiceStart()
	{
		if (onChoiceEvent != null)
		{
			base.Fsm.Event(onChoiceEvent);
		}
	}

	private void OnInvasionSelected()
	{
		if (onInvasionEvent != null)
		{
			base.Fsm.Event(onInvasionEvent);
		}
	}

	private void OnRebelSelected()
	{
		if (onRebelEvent != null)
		{
			base.Fsm.Event(onRebelEvent);
		}
	}

	public override void OnExit()
	{
		if (_mothershipChoice != null)
		{
			_mothershipChoice.StartChoice -= OnChoiceStart;
			_mothershipChoice.InvasionSelected -= OnInvasionSelected;
			_mothershipChoice.RebelSelected -= OnRebelSelected;
		}
		base.OnExit();
	}
}
