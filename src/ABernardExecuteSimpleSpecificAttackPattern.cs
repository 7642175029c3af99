/*
 * Runs one fixed attack pattern chosen in the inspector: OnStart copies its name into the shared
 * attack pattern variable before the base start logic reads it.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Bernard")]
public class
ABernardExecuteSimpleSpecificAttackPattern : AExecuteAttackPattern
{
	public string specificAttackName = string.Empty;

	public override void OnStart()
	{
		attackPatternName.Value = specificAttackName;

		base.OnStart();
	}

	public override string GetSimpleSpecificPatternName()
	{
		return specificAttackName;
	}
}
