/*
 * Decides when a boss fight phase begins, as a percentage of the boss's HP, and can push HP just
 * past that point to force the phase.
 */
using System;

[Serializable]
public class BossFightPhaseStartCondition
{
	public enum EType
	{
		PVThreshold
	}

	public BossFightPhaseStartCondition.EType conditionType;

	public float floatParam;

	public BossFightPhaseStartCondition()
	{
		this.conditionType = BossFightPhaseStartCondition.EType.PVThreshold;
		this.floatParam = 50f;
	}

	public bool IsValid(Pawn boss)
	{
		return this.conditionType == BossFightPhaseStartCondition.EType.PVThreshold && boss.damageable.hp * 100f / boss.damageable.maxHP <= this.floatParam;
	}

	public void ForceStart(Pawn boss)
	{
		if (this.conditionType == BossFightPhaseStartCondition.EType.PVThreshold)
		{
			// Example: floatParam 50 and maxHP 200 give 50*200/100 = 100, minus 1 = 99, and
			// 99*100/200 = 49.5 passes IsValid's <= 50 test.
			boss.damageable.hp = (int)(this.floatParam * (float)boss.damageable.maxHP / 100f) - 1;
		}
	}
}
