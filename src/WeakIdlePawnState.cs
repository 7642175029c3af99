/// <summary>
/// Weakened idle. On each frame, an enemy whose AI controller no longer wants it weakened has its
/// Weakened animator flag cleared.
/// </summary>
public class WeakIdlePawnState : WeakPawnState
{
    public WeakIdlePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
    
    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
    }
    
    public override void Update()
    {
        base.Update();
        
        if (pawn.IsEnemy() && !(pawn.pawnController as AIPawnController).shouldBeWeakened)
        {
            pawn.pawnController.SetAnimParameter(HashManager.Instance.Weakened, false);
        }
    }
}
