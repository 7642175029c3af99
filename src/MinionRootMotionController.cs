/*
 * Applies the animator's root motion to the parent minion: position through its NavMeshAgent's
 * Move so it stays on the nav mesh, and rotation directly onto the transform.
 */
using UnityEngine;

public class MinionRootMotionController : MonoBehaviour
{
    private BossMinion minion;

    void Awake()
    {
        minion = GetComponentInParent<BossMinion>();
    }

    void OnAnimatorMove()
    {
        // Update position
        Vector3 newDelta = this.minion.animator.deltaPosition;
        Vector3 deltaToApply = newDelta;
        this.minion.navmeshAgent.Move(deltaToApply);

        // Update rotation
        Quaternion newRotation = this.minion.animator.deltaRotation;
        if (!newRotation.Equals(Quaternion.identity))
        {
            this.minion.transform.rotation *= newRotation;
        }
    }
}
