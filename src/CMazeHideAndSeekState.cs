/*
 * Behavior-tree condition that compares wantedState with the hide-and-seek state of the
 * NPCMazePawnController on the same game object, which is fetched once in OnAwake.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Maze")]
public class CMazeHideAndSeekState : Conditional
{
	public bool onlyHideAndSeek = true;

	public NPCMazePawnController.EMazeHideAndSeekState wantedState;

	protected NPCMazePawnController controller;

	public override void OnAwake()
	{
		if (controller == null)
		{
			controller = gameObject.GetComponent<NPCMazePawnController>();
		}
	}

	public override TaskStatus OnUpdate()
	{
		// Succeeds when the state equals wantedState, or, with onlyHideAndSeek cleared, when the
		// state is None.
		if ((!onlyHideAndSeek && controller.currentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.None) || controller.currentHideAndSeekState == wantedState)
		{
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;
	}
}
