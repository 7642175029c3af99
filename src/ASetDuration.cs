/*
 * Writes a random duration into a shared float when started, drawn from the pawn's guard or hidden
 * range according to durationType, then succeeds immediately.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;


public class ASetDuration : Action
{
    public SharedFloat targetDuration;


    public enum EDurationType
    {
        Guard,
        HiddenNemesis
    }
    public EDurationType durationType;



    AIPawn            pawn;




    public override void OnAwake()
    {
        if(pawn == null)
        {
            pawn = gameObject.GetComponent<AIPawn>();
        }
    }


    public override void OnStart()
    {
        switch(durationType)
        {
            case EDurationType.Guard:
                // Unity's float Random.Range may return either bound, so limits of 2 and 4 give
                // any value from 2 to 4.
                targetDuration.Value = Random.Range(pawn.guardMinDuration, pawn.guardMaxDuration);
                break;

            case EDurationType.HiddenNemesis:
                targetDuration.Value = Random.Range(pawn.hiddenMinDuration, pawn.hiddenMaxDuration);
                break;

            default:
                // Reached only for values outside the two named enum members, and gives a zero
                // duration.
                targetDuration.Value = 0f;
                break;
        }
    }



    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
