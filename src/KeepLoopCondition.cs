/*
 * TimedPosition pairs a time with a position and prints both. KeepLoopCondition holds one
 * condition type, and IsValid checks it against a pawn to say whether a loop should keep going.
 * The conditions read imminent projectile hits, the AI controller's incoming-slash flag, Scale
 * clone minions or Mothership drones. Two types always hold, and a value outside the enum returns
 * false.
 */
using UnityEngine;

public struct TimedPosition
{
    public float time;
    public Vector3 position;
    public TimedPosition(float _time, Vector3 _position)
    {
        this.time = _time;
        this.position = _position;
    }

    public override string ToString()
    {
        // Example output: "At 1.5: (0.0, 1.0, 2.0)", using the default float and Vector3
        // formatting.
        return "At " + time.ToString() + ": " + position.ToString();
    }
}

public class KeepLoopCondition {

    /// <summary>
    /// The values start at 1, so a default 0 matches no case and IsValid returns false for it.
    /// </summary>
    public enum EKeepLoopConditionType
    {
        IncomingSlash = 1,
        IncomingBullet = 2,
        GapCloserDistanceNotReached = 3,
        AlwaysKeep = 4,
        ScaleCloneSynchronizedActionInProgress = 5,
        MothershipDroneAttacking = 6,

    }
    public EKeepLoopConditionType conditionType;

	public KeepLoopCondition ( EKeepLoopConditionType _conditionType)
    {
        this.conditionType = _conditionType;
    }

    /// <summary>
    /// The incoming-bullet and incoming-slash cases read pawn.aiPawn, so they need an AI pawn.
    /// </summary>
    public bool IsValid(Pawn pawn)
    {
        switch (conditionType)
        {
            case EKeepLoopConditionType.IncomingBullet:
                // The three slots start empty and are filled by reference; only the first is
                // checked, so any imminent projectile is enough to keep the loop.
                ImminentHit hit1 = ImminentHit.GetEmptyImminentHit();
                ImminentHit hit2 = ImminentHit.GetEmptyImminentHit();
                ImminentHit hit3 = ImminentHit.GetEmptyImminentHit();

                UnitySingleton<ActiveProjectilesManager>.Instance.GetImminentHitsOnBoss(pawn.aiPawn, ref hit1, ref hit2, ref hit3);

                return hit1.projectile != null;
            case EKeepLoopConditionType.IncomingSlash:
                return pawn.aiPawn.aiPawnController.incomingSlash;
            // This check does not measure distance and answers true like AlwaysKeep.
            case EKeepLoopConditionType.GapCloserDistanceNotReached:
                return true;
            case EKeepLoopConditionType.AlwaysKeep:
                return true;
            // True as soon as one current minion reports a synchronized action. Each minion is
            // cast to ScaleClone, so a minion of another type throws InvalidCastException.
            case EKeepLoopConditionType.ScaleCloneSynchronizedActionInProgress:
                if(pawn.pawnController is NPCScalePawnController)
                {
                    NPCScalePawnController scalePawnController = (NPCScalePawnController)pawn.pawnController;
                    // Without a minions manager the loop is not kept.
                    if (scalePawnController.minionsManager != null)
                    {
                        for (int i = 0; i < scalePawnController.minionsManager.currentMinions.Count; i++)
                        {
                            BossMinion minion = scalePawnController.minionsManager.currentMinions[i];
                            if (((ScaleClone)minion).HasSynchronizedActionInProgress())
                            {
                                return true;
                            }
                        }  
                    }
                }
                else
                    Debug.LogWarning("Warning: do not use keep loop condition on another pawn than Scale");
                return false;
            case EKeepLoopConditionType.MothershipDroneAttacking:
                // Only a Mothership controller can answer. Any other pawn logs a warning and gets
                // false.
                if(pawn.pawnController is NPCMothershipPawnController)
                {
                    NPCMothershipPawnController mothership = (NPCMothershipPawnController)pawn.pawnController;
                    return mothership.HasDronesAttacking();
                }
                else
                    Debug.LogWarning("Warning: do not use keep loop condition on another pawn than Scale");
                return false;
        }
        return false;
    }
}
