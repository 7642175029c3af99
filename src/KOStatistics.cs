using System;

/// <summary>
/// KOs of the player in one boss phase, in close combat and in the arena.
/// </summary>
[Serializable]
public class KOStatistics
{
    public int ccmKO;
    public int arenaKO;

    public override string ToString()
    {
        return "ccmKO: " + ccmKO + " arenaKO: " + arenaKO;
    }
}
