/*
 * Behavior tree action with no members of its own; it adds nothing to its Action base.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class AAvoidBullet : Action {
}
