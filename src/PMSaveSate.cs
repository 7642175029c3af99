/*
 * PlayMaker action that, on its first entry only, saves chosen parts of the target's state into
 * reset components, adding any component that is missing. A later game reset restores what was
 * saved. The enable flag goes into a GameObjectReset on the FSM's own object, matched by target.
 * Transform, collider and animation state go into components on the target itself.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

[ActionCategory(ActionCategory.StateMachine)]
public class PMSaveSate : FsmStateAction
{
    public GameObject   target;

    [Tooltip("Enable/Disable GameObject")]
    public bool         saveGameObject;
    [Tooltip("Save Local position, rotation and scale")]
    public bool         saveTransform;
    [Tooltip("Save collider (Enable/Disable) and isTrigger")]
    public bool         saveCollider;
    [Tooltip("Save current AnimationClip, animation time and play state")]
    public bool         saveAnimation;

    /// <summary>
    /// Set after the first entry, so re-entering the state keeps the first snapshot.
    /// </summary>
    private bool        didSave;

    public override void OnEnter()
    {
        if (didSave)
            return;

        if (saveGameObject)
        {
            // Several GameObjectReset components can sit on the FSM object, one for each target.
            // Reusing the one whose target matches keeps a single snapshot per target.
            var components = Fsm.GameObject.GetComponents<GameObjectReset>();
            bool found = false;
            foreach (var component in components)
            {
                if (component.target == target)
                {
                    component.Save();
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                // The new component also saves again in its own Start, which runs later and will
                // capture any change made before then.
                var component = Fsm.GameObject.AddComponent<GameObjectReset>();
                component.target = target;
                component.Save();
            }
        }

        if (saveTransform)
        {
            // The component is reused if present, so only the newest snapshot survives.
            ResetTransform resetTransform = target.GetComponent<ResetTransform>();
            if (resetTransform == null)
            {
                resetTransform = target.AddComponent<ResetTransform>();
            }

            resetTransform.Save();
        }

        if (saveCollider)
        {
            ResetCollider resetCollider = target.GetComponent<ResetCollider>();
            if (resetCollider == null)
            {
                resetCollider = target.AddComponent<ResetCollider>();
            }

            resetCollider.Save();
        }

        if (saveAnimation)
        {
            // A legacy Animation takes priority when both kinds are present. With neither,
            // saveAnimation does nothing.
            if(target.GetComponent<Animation>() != null)
            {
                ResetAnimationLegacy resetAnim = target.GetComponent<ResetAnimationLegacy>();
                if (resetAnim == null)
                {
                    resetAnim = target.AddComponent<ResetAnimationLegacy>();
                }

                resetAnim.Save();
            }
            else if(target.GetComponent<Animator>() != null)
            {
                ResetAnimationMecanim resetAnim = target.GetComponent<ResetAnimationMecanim>();
                if(resetAnim == null)
                {
                    resetAnim = target.AddComponent<ResetAnimationMecanim>();
                }

                resetAnim.Save();
            }
        }

        // This is set even when no flag was chosen, so later entries skip all work.
        didSave = true;

        base.OnEnter();
    }
}
