/*
 * Abstract root for the gun and sword unsheathed states, capping movement at the pawn's run speed.
 */
using UnityEngine;

public abstract class WeaponUnsheathedPawnState : PawnState
{
    public WeaponUnsheathedPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override float GetMaxMoveSpeed()
    {
        return pawn.maxRunSpeed;
    }
    
    public override void Update()
    {
        base.Update();
    }
}
