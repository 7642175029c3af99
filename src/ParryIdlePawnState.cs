/// <summary>
/// The held parry phase. The pawn reports that it is parrying, CanBeHit refuses every hit, and a
/// dodge is allowed. On entry, only player pawns also start the ParryMove visual effect.
/// </summary>
public class ParryIdlePawnState : ParryPawnState
{
    public ParryIdlePawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null)
        : base(stateHash_, pawn_, clipInfos)
    {
    }
    
    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
    
        if (pawn.IsPlayer())
        {
            GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.ParryMove, pawn.gameObject);
        }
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
