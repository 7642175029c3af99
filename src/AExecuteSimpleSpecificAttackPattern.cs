/*
 * Behavior task that runs one attack pattern chosen by the specificAttackName field instead of a
 * graph variable.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;


public class AExecuteSimpleSpecificAttackPattern : AExecuteAttackPattern
{
    public string specificAttackName = string.Empty;

    public override void OnStart()
    {
        // This must come before base.OnStart so that the base start reads this name.
        attackPatternName.Value = specificAttackName;
        
        base.OnStart();
    }

    public override string GetSimpleSpecificPatternName()
    {
        return specificAttackName;
    }
}
