/// <summary>
/// The regeneration state. It starts the Regen visual effect on entry, reports that the regen
/// animation is playing and refuses every defend request.
/// </summary>
public class RegenPawnState : PawnState
{
    public RegenPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {
    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.Regen, pawn.gameObject);
    }
    
    public override bool IsPlayingRegenAnimation()
    {
        return true;
    }
    
    public override bool CanDefend(BossPhase.EAttackType attackType)
    {
        return false;
    }
}
