/// <summary>
/// The parry windup. It reports parrying, refuses every hit through CanBeHit and allows a dodge,
/// with no enter or exit logic of its own.
/// </summary>
public class ParryStartPawnState : ParryPawnState
{
    public ParryStartPawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null)
        : base(stateHash_, pawn_, clipInfos)
    {
    }
    
    public override bool IsParrying()
    {
        return true;
    }
    
    public override bool CanBeHit(HitResolution hitResolution)
    {
        return false;
    }

    public override bool CanDodge()
    {
        return true;
    }
}
