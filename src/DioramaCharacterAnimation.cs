using UnityEngine;

// Object used in Diorama scenes to play or sample an animation clip
[ExecuteInEditMode]
public class DioramaCharacterAnimation : MonoBehaviour
{
	public AnimationClip animClip;

	 Animator animator;

	void Awake()
	{
		animator = gameObject.GetComponent<Animator>();
		if(animator != null && animClip != null)
		{
			// Play looks up an Animator state named like the clip; edit mode samples the clip's
			// first frame instead.
			if(Application.isPlaying)
				animator.Play(animClip.name, 0, 0);
			else
				animClip.SampleAnimation(gameObject, 0);
		}
		
	}

}
