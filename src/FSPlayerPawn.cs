using UnityEngine;
/// <summary>
/// A player pawn with the flying suit equiped.
/// </summary>
public class FSPlayerPawn : PlayerPawn
{
    /// <summary>
    /// This player variant always reports the flying suit.
    /// </summary>
    public override bool isFlyingSuit { get { return true; } }
}
