using System;
using System.Linq;

/// <summary>
/// The characters of the game, by the names their pawns carry.
/// </summary>
public static class CharactersCollection
{
    /// <summary>
    /// Every character name but None and the player's (MC).
    /// </summary>
    public static string[] GetBossNameArray()
    {
        return Enum.GetNames(typeof(CharacterName)).Where(n => n != CharacterName.None.ToString() && n != CharacterName.MC.ToString()).ToArray();
    }
}
