/*
 * Base for stance reactions: Awake finds the child GuardianRenderer and subscribes the virtual
 * stance-change and game-reset handlers, which subclasses override, and OnDestroy unsubscribes
 * them.
 */
using UnityEngine;

public class PawnStanceHandler : MonoBehaviour
{
	public GuardianRenderer guardianRenderer
	{
		get;
		set;
	}

	/// <summary>
	/// Subclasses overriding Awake must call base.Awake, or no events reach their handlers.
	/// </summary>
	protected virtual void Awake()
	{
		this.guardianRenderer = base.GetComponentInChildren<GuardianRenderer>();
		GameEventManager.OnBossStanceChanged += this.HandleOnBossStanceChanged;
		GameEventManager.OnGameReset += this.HandleOnGameReset;
	}

	protected virtual void Start()
	{
	}

	protected virtual void OnDestroy()
	{
		GameEventManager.OnBossStanceChanged -= this.HandleOnBossStanceChanged;
		GameEventManager.OnGameReset -= this.HandleOnGameReset;
	}

	protected virtual void HandleOnGameReset()
	{
	}

	protected virtual void HandleOnBossStanceChanged(int formerStance, int newStance)
	{
	}
}
