/*
 * Receives animation events on the animator's object and passes them on to the BossMinion in its
 * parents, or, for the death event only, to a MazeFuryDroneSimple when no minion is found.
 */
using UnityEngine;

public class MinionEventHandler : AnimationEventHandler
{

    private BossMinion      minionOwner = null;
    private MazeFuryDroneSimple furyDrone = null;


    void Awake()
    {
        minionOwner = GetComponentInParent<BossMinion>();
        furyDrone   = GetComponentInParent<MazeFuryDroneSimple>();
    }

    public void OnDeathAnimEnd()
    {
        if (minionOwner)
        {
            minionOwner.OnDeathAnimEnd();
        }
        else if (furyDrone)
        {
            furyDrone.OnDeathAnimEnd();
        }
    }

    public void OnTriggerAttack()
    {
        if (minionOwner)
        {
            minionOwner.OnTriggerAttack();
        }
    }
}
