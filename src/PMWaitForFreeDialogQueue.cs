/*
 * Keeps its state running each frame until the dialog queue is no longer busy.
 */
using HutongGames.PlayMaker;

[ActionCategory("Boss")]
public class PMWaitForFreeDialogQueue : FsmStateAction
{
	public override void OnUpdate()
	{
		if (!UnitySingleton<PMDialogsQueue>.Instance.IsDialogQueueBusy())
		{
			Finish();
		}
		base.OnUpdate();
	}
}
