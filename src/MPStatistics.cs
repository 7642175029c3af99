using System;

/// <summary>
/// Per-move counters of a fight: times the boss used the move, its hits on the player that were
/// parried or landed, and the damage they dealt.
/// </summary>
[Serializable]
public class MPStatistics
{
    public int used;
    public int parry;
    public int realHit;
    public float damages;

    public int TotalHit
    {
        get { return parry + realHit; }
    }

    public override string ToString()
    {
        return "used: " + used + " parry: " + parry + " realHit: " + realHit + " damages: " + damages;
    }
}
