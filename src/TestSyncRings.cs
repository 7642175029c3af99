/*
 * Fires the TSyncRings Animator trigger on any key press. The trigger stays set until a transition
 * consumes it.
 */
using UnityEngine;

public class TestSyncRings : MonoBehaviour
{
	private Animator animator;

	// Use this for initialization
	void Start ()
	{
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.anyKeyDown)
		{
			animator.SetTrigger("TSyncRings");
		}
	}
}
