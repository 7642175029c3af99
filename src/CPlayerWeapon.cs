/*
 * Behavior-tree condition that succeeds while the arena player's current active weapon equals
 * wantedWeaponType. The player controller is looked up once in OnAwake.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CPlayerWeapon : Conditional
{
	private PlayerPawnController playerController;

	public PawnController.WeaponType wantedWeaponType;

	public override void OnAwake()
	{
		if (playerController == null)
		{
			playerController = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).GetComponent<PlayerPawnController>();
		}
	}

	public override TaskStatus OnUpdate()
	{
		return (playerController.currentActiveWeapon != wantedWeaponType) ? TaskStatus.Failure : TaskStatus.Success;
	}
}
