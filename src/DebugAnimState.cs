/*
 * Caches the Animator at Start, then each frame reads the current state info of base layer 0 into
 * a local.
 */
using UnityEngine;

public class DebugAnimState : MonoBehaviour {

	private Animator animator;
	
	void Start () {
		animator = GetComponent<Animator>(); 
	}
	
	void Update () {
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
	}
}
