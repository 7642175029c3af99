/*
 * Locks or unlocks the shared dialog queue according to doLock, then finishes immediately.
 */
using HutongGames.PlayMaker;

[ActionCategory("Boss")]
public class PMLockDialogQueue : FsmStateAction
{
    public bool doLock;
    
    public override void OnEnter()
    {
        UnitySingleton<PMDialogsQueue>.Instance.LockQueue(doLock);
        this.Finish();
    }
}
