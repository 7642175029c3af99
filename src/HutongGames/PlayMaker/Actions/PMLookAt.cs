/*
 * Turns the boss toward a point 1.7 units along the player's up axis from the player, or toward a
 * chosen GameObject. When head look is allowed and a head controller exists, OnEnter sets a
 * head-look transition and enables it. Look then runs on entry and on every update. It tries the
 * head look first and rotates the body gradually when bodyOnly is set or the head look returns
 * false. Unless everyFrame is set, the action finishes once the aim is close enough. OnExit
 * disables head look under the same condition used to enable it.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Boss")]
    public class PMLookAt : PMBossAction
    {
        public bool bodyOnly;
        public bool lookAtMC = true;
        public GameObject gameObjectTargetIfNotMC;
        public AIPawnController.ELookAtTransition transitionType;
        /// <summary>
        /// When true, the completion check in Look is skipped and the action keeps tracking until
        /// the state is left.
        /// </summary>
        public bool everyFrame;
        public float specificBodySpeed = -1f;
        public float specificHeadSpeed = -1f;

        public override void OnEnter()
        {
            base.OnEnter();

            if (bodyOnly == false && pawnController.headLookController != null)
            {
                // For any transition other than ToTarget, this position stays zero. For ToTarget
                // it is a world position, unlike the pawn-relative offset that Look builds.
                Vector3 lookAtPos = Vector3.zero;

                if (transitionType == AIPawnController.ELookAtTransition.ToTarget)
                {
                    if (lookAtMC)
                    {
                        Transform mcTransform = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().transform;
                        lookAtPos = (mcTransform.position + mcTransform.up * 1.7f);
                    }
                    else if (gameObjectTargetIfNotMC != null)
                    {
                        lookAtPos = gameObjectTargetIfNotMC.transform.position;
                    }
                }
                pawnController.SetHeadLookTransition(transitionType, lookAtPos);

                pawnController.EnableHeadLookController(true);
            }
            // Called here as well so the first frame already turns instead of waiting for
            // OnUpdate.
            Look();
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            Look();
        }

        public override void OnExit()
        {
            if (bodyOnly == false && pawnController.headLookController != null)
            {
                pawnController.EnableHeadLookController(false);
            }
            base.OnExit();
        }

        private void Look()
        {
            Vector3 lookAtPos = Vector3.zero;
            if (lookAtMC)
            {
                Transform mcTransform = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().transform;
                // Offsets are relative to the boss; adding the boss position back gives the world
                // target passed to ExecuteLookAtUpdate.
                lookAtPos = (mcTransform.position - pawnController.transform.position + mcTransform.up * 1.7f);
            }
            else if (gameObjectTargetIfNotMC != null)
            {
                lookAtPos = (gameObjectTargetIfNotMC.transform.position - pawnController.transform.position);
            }
            else
            {
                Debug.LogError("Warning: LookAt target is null.");
                // The offset stays zero in this branch, so the rotation block below is skipped.
                this.Finish();
            }

            if (Helper.IsZero(lookAtPos) == false)
            {
                if (bodyOnly || !pawnController.ExecuteLookAtUpdate(pawnController.transform.position + lookAtPos, specificHeadSpeed, specificBodySpeed))
                {
                    // Any value of 0 or below, such as the default -1, falls back to the pawn's
                    // rotationSpeed.
                    float bodySpeed = specificBodySpeed > 0f ? specificBodySpeed : pawnController.aiPawn.rotationSpeed;
                    Helper.ProgressiveRotate(pawnController.transform, lookAtPos, bodySpeed, Time.deltaTime);
                }

                if (everyFrame == false)
                {
                    // The look counts as done when the head target is within 0.01 degrees, or with
                    // no head controller when the absolute dot of right and the offset is below 0.1
                    // and the offset lies in front. For example, with right (1,0,0) and forward
                    // (0,0,1), an offset of (0,0,5) gives 0, so the action finishes.
                    if ((pawnController.headLookController != null && Vector3.Angle(pawnController.headLookController.target, pawnController.transform.position + lookAtPos) < 0.01f) ||
                        (pawnController.headLookController == null && Mathf.Abs(Vector3.Dot(pawnController.transform.right, lookAtPos)) < 0.1f && Vector3.Dot(pawnController.transform.forward, lookAtPos) > 0f))
                    {
                        pawnController.EnableHeadLookController(false);
                        this.Finish();
                    }
                }
            }
        }
    }
}
