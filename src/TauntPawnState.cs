/// <summary>
/// The taunt state. It blocks movement and turning on input and allows target lock, while its enter
/// and exit only forward to the base.
/// </summary>
public class TauntPawnState : PawnState
{
    public TauntPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
    }

    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
    }

    public override bool ShouldMoveOnInput()
    {
        return false;
    }
    
    public override bool ShouldOrientOnMoveInput()
    {
        return false;
    }
    
    public override bool CanLockTarget()
    {
        return true;
    }
}
