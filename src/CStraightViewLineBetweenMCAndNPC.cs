/*
 * Behavior-tree condition that succeeds when Helper.IsPathPhysicallyBlocked reports no block
 * between this controller and the current player game object. The out position is discarded, and
 * the player is looked up on every update.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CStraightViewLineBetweenMCAndNPC : Conditional
{
	private AIPawnController controller;

	public override void OnAwake()
	{
		if (controller == null)
		{
			controller = gameObject.GetComponent<AIPawnController>();
		}
	}

	public override TaskStatus OnUpdate()
	{
		bool num = Helper.IsPathPhysicallyBlocked(controller.transform.position, UnitySingleton<PawnManager>.Instance.GetCurrentPlayerGameObject().transform.position, out UnityEngine.Vector3 _);
		TaskStatus result = ((!num) ? TaskStatus.Success : TaskStatus.Failure);
		return result;
	}
}
