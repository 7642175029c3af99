/*
 * Serializable phase record pairing start conditions with a phase container, plus a name, HP value
 * and color. The constructor seeds one default start condition, bossPhase reads the container's
 * normal phase, and Dispose forwards to the container.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BossFightPhase
{
    public List<BossFightPhaseStartCondition> startConditions;
    public BossPhaseContainer bossPhaseContainer;
    public string name;
    public int phaseHp = 100;
    public Color phaseColor = Color.grey;

    public BossFightPhase(BossPhaseContainer phaseContainer)
    {
        this.startConditions = new List<BossFightPhaseStartCondition>();
        this.startConditions.Add(new BossFightPhaseStartCondition());
        this.bossPhaseContainer = phaseContainer;
    }

    public BossPhase bossPhase
    {
        get
        {
            return this.bossPhaseContainer.normalBossPhase;
        }
    }

    public void Dispose()
    {
        bossPhaseContainer.Dispose();
    }
}
