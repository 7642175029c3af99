/*
 * Composite base that only caches the AIPawnController found on the same GameObject when it wakes.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class
OBossComposite : Composite
{
	protected AIPawnController	controller;

	public override void
	OnAwake()
	{
		if (controller == null)
		{
			controller = gameObject.GetComponent<AIPawnController>();
		}
	}
}
