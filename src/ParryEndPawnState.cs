/// <summary>
/// A ParryPawnState variant whose only change is that it allows a dodge.
/// </summary>
public class ParryEndPawnState : ParryPawnState
{
    public ParryEndPawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null)
        : base(stateHash_, pawn_, clipInfos)
    {
    }
    
    public override bool CanDodge()
    {
        return true;
    }
}
