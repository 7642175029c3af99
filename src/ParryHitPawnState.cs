/// <summary>
/// The state after a successful parry. It plays ParrySuccess on entry, ignores incoming hits with
/// no damage and skips relaunching the parry animation on hit. For enemies, the constructor marks
/// the move's last animation as reached and the maximum normalized time is capped at 0.95, while
/// players use the base value. IsDoingMove reports true except when asked about a move start, and
/// the pawn cannot fall into holes here.
/// </summary>
public class ParryHitPawnState : ParryPawnState
{
    public ParryHitPawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null)
        : base(stateHash_, pawn_, clipInfos)
    {
        if (pawn.IsEnemy())
        {
            // When enemies use parried moves, the last anim doesn't have to be played
            moveClipInfos.lastAnimInMove = true;
        }
    }
    
    public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        hitResolution.ignore = true;
        return EDamage.None;
    }
    
    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        pawn.PlaySound(SoundEvent.ParrySuccess);
    }
    
    protected override bool ShouldLaunchParryAnimIfHit()
    {
        return false;
    }
    
    public override float GetMaxNormalizedTime()
    {
        if (pawn.IsEnemy())
        {
            return 0.95f;
        }
        else
        {
            return base.GetMaxNormalizedTime();
        }
    }
    
    public override bool IsDoingMove(string _moveName, bool forMoveStart = false)
    {
        return !forMoveStart;
    }

    public override bool CanFallIntoHole()
    {
        return false;
    }
}
