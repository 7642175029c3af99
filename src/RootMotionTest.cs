/*
 * Defining OnAnimatorMove takes over root motion from the Animator. Each frame only the
 * animation's deltaPosition is added to the transform, and the animated rotation is not applied.
 */
using UnityEngine;

public class RootMotionTest : MonoBehaviour {

	private Animator animator { get; set; }

	// Use this for initialization
	void Start ()
	{
		animator = GetComponent<Animator>();
	}

	void OnAnimatorMove()
	{
		var anim = animator.deltaPosition;
		transform.position += anim;
	}
}
