/*
 * Copies the boss's current comfortable range into two shared floats, choosing the trigger test
 * range or the regular one according to useTriggerTestValues. It fails and leaves both variables
 * unchanged when the controller has no phase or the phase's start pattern still has to be played.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;




public class APhaseSetConfortableDistance : BehaviorDesigner.Runtime.Tasks.Action
{
    protected   AIPawnController      bossController;
    public      SharedFloat           minVariable;
    public      SharedFloat           maxVariable;
    public      bool                  useTriggerTestValues = false;




    public override void OnAwake()
    {
        base.OnAwake();

        // The controller is fetched once and reused, and any preassigned value is kept.
        if(bossController == null)
        {
            bossController = gameObject.GetComponent<AIPawnController>();
        }
    }


    public override TaskStatus OnUpdate()
    {
        BossPhase currentPhase = bossController.currentPhase;


        if(currentPhase == null)
        {
            return TaskStatus.Failure;
        }


        // fail while the phase start pattern still has to be played
        if(currentPhase.ShouldPlayStartPhasePattern())
        {
            return TaskStatus.Failure;
        }



        minVariable.Value   = useTriggerTestValues ? currentPhase.confortableRangeTriggerMin : currentPhase.confortableRangeMin;
        maxVariable.Value   = useTriggerTestValues ? currentPhase.confortableRangeTriggerMax : currentPhase.confortableRangeMax;


        return TaskStatus.Success;
    }
}
