/// <summary>
/// Reuses all of ReceiveHitPawnState's behaviour unchanged under its own type.
/// </summary>
public class ReceiveSoundWaveHitPawnState : ReceiveHitPawnState
{
    public ReceiveSoundWaveHitPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }
}
