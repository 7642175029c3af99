/*
 * Plays a VFX timeline when a bullet from a player-owned pawn hits the collider's object. The
 * effect faces opposite to the shooter's forward and is placed half a unit from the shooter along
 * that direction. The component listens to GameEventManager.OnHit only while it is enabled.
 */
using UnityEngine;
using UnityEngine.Playables;

public class AvengerWallParryImpact : MonoBehaviour {
    public VFXTimeline vfx;
    public MeshCollider m_collider;

    private void OnEnable() {
        GameEventManager.OnHit += HandleOnHit;
    }

    private void OnDisable() {
        GameEventManager.OnHit -= HandleOnHit;
    }

    private void HandleOnHit(HitResolution hitResolution) {
        if (hitResolution.hitProperties.type == HitProperties.EHitType.Bullet) {
            if (hitResolution.instigatorPawnOwner.IsPlayer()) {
                if (hitResolution.targetGo == m_collider.gameObject) {
                    Trigger(hitResolution);
                }
            }
        }
    }

    private void Trigger(HitResolution hitResolution) {
        vfx.transform.forward = -hitResolution.instigatorGo.transform.forward;
        vfx.transform.position = hitResolution.instigatorGo.transform.position + vfx.transform.forward * 0.5f;

        vfx.HardStop();
        vfx.Play();
    }
}
