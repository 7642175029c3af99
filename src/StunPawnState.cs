/// <summary>
/// The stunned state. It plays the Stun sound before the base enter, reports stun and refuses every
/// defend request. Sword hits are marked ignored with no damage, and every other hit type goes
/// through the base damage resolution.
/// </summary>
public class StunPawnState : PawnState
{
    public StunPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }

    public override void OnEnter(PawnState previousState)
    {
        pawn.PlaySound(SoundEvent.Stun);
        base.OnEnter(previousState);
    }

    public override void OnExit(PawnState nextState)
    {
        pawn.StopSound(SoundEvent.ParrySuccess);
        base.OnExit(nextState);
    }

    public override bool IsStun()
    {
        return true;
    }

    public override bool CanDefend(BossPhase.EAttackType attackType)
    {
        return false;
    }

    public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        if (hitResolution.hitProperties.type == HitProperties.EHitType.Sword)
        {
            hitResolution.ignore = true;
            return EDamage.None;
        }
        else
        {
            return base.ProcessDamageResolution(ref hitResolution);
        }
    }
}
