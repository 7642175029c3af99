/*
 * Posts the hit sound for each resolved hit after setting two Wwise switches on this object. The
 * first is a surface-hit type taken from the target and its state, and the second is an impact
 * force taken from the hit's damage. Both switches are set before PostEvent so that the posted
 * event picks them up.
 */
using UnityEngine;

public class AudioHitTrigger : MonoBehaviour
{
    public HitResolver hitResolver;
    public AkEventReference hitEvent;

	void OnEnable()
    {
        hitResolver.OnHit += OnHit;
	}

    void OnDisable()
    {
        hitResolver.OnHit -= OnHit;
    }

    void OnHit(HitResolution resolution)
    {
        var gameplayOwner = resolution.targetGo.GetComponent<GameplayObjectOwner>();

        // A target without an owner, or whose surface switch has a zero group or a zero ID, gets
        // the DEFAULT surface.
        if (gameplayOwner != null && gameplayOwner.SurfaceHitType.GroupID != 0 && gameplayOwner.SurfaceHitType.ID != 0)
        {
            // Pawn invincible or navi weakened
            if (resolution.targetPawnOwner != null && ((resolution.targetPawnOwner.pawnController.FeedbackInvincibility()) || 
                (resolution.targetPawnOwner.IsEnemy() && resolution.hitProperties.type == HitProperties.EHitType.Bullet &&
                 (( ((AIPawn)resolution.targetPawnOwner).aiPawnController.IsWeakened())|| 
                  (resolution.targetPawnOwner.pawnStateController.currentState.IsParrying() && !resolution.guarded && !resolution.parried)))))
            {
                UnitySingleton<SoundManager>.Instance.SetSwitch(AK.SWITCHES.SURFACEHITTYPE.GROUP, AK.SWITCHES.SURFACEHITTYPE.SWITCH.INVINCIBLE, gameObject);
            }
            else
            if(resolution.guarded || resolution.parried)
            {
                // A guarded or parried hit uses NPC_COUNTER_PARRY when the target state asks for
                // the parry-counter effect, and NPC_PARRY otherwise; with no target pawn it is
                // always NPC_PARRY.
                if(resolution.targetPawnOwner != null && resolution.targetPawnOwner.pawnStateController.currentState.ShouldPlayParryCounterVFX())
                {
                    UnitySingleton<SoundManager>.Instance.SetSwitch(AK.SWITCHES.SURFACEHITTYPE.GROUP, AK.SWITCHES.SURFACEHITTYPE.SWITCH.NPC_COUNTER_PARRY, gameObject);
                }
                else
                {
                    UnitySingleton<SoundManager>.Instance.SetSwitch(AK.SWITCHES.SURFACEHITTYPE.GROUP, AK.SWITCHES.SURFACEHITTYPE.SWITCH.NPC_PARRY, gameObject);
                }
            }
            else
            {
                // Any other hit uses the target's own surface switch.
                UnitySingleton<SoundManager>.Instance.SetSwitch(gameplayOwner.SurfaceHitType, gameObject);
            }
        }
        else
        {
            UnitySingleton<SoundManager>.Instance.SetSwitch(AK.SWITCHES.SURFACEHITTYPE.GROUP, AK.SWITCHES.SURFACEHITTYPE.SWITCH.DEFAULT, gameObject);
        }

        uint value = AK.SWITCHES.MELEE_IMPACT_FORCE.SWITCH.DEFAULT;
        // Damage maps None to DEFAULT, Light to LIGHT, Medium to MEDIUM and every other value to
        // BIG.
        switch (resolution.hitProperties.hitDamage)
        {
            case EDamage.None: value = AK.SWITCHES.MELEE_IMPACT_FORCE.SWITCH.DEFAULT; break;
            case EDamage.Light: value = AK.SWITCHES.MELEE_IMPACT_FORCE.SWITCH.LIGHT; break;
            case EDamage.Medium: value = AK.SWITCHES.MELEE_IMPACT_FORCE.SWITCH.MEDIUM; break;
            default: value = AK.SWITCHES.MELEE_IMPACT_FORCE.SWITCH.BIG; break;
        }

        // Knockdown overrides the damage choice, so a Light knockdown hit still sets KNOCKDOWN.
        if (resolution.hitProperties.isKnockdown)
            value = AK.SWITCHES.MELEE_IMPACT_FORCE.SWITCH.KNOCKDOWN;

        UnitySingleton<SoundManager>.Instance.SetSwitch(AK.SWITCHES.MELEE_IMPACT_FORCE.GROUP, value, gameObject);

        UnitySingleton<SoundManager>.Instance.PostEvent(hitEvent, gameObject);
    }
}
