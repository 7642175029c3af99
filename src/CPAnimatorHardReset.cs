/*
 * Restarts the sibling CameraPathAnimator on each game reset event by stopping it, then playing it
 * again only if it is set to play on start.
 */
using UnityEngine;

public class CPAnimatorHardReset : MonoBehaviour
{

    CameraPathAnimator animator;
    void Awake()
    {
        animator = gameObject.GetComponent<CameraPathAnimator>();

        if(animator)
        {
            // Subscribes only when an animator exists; OnDestroy uses the same check to
            // unsubscribe.
            GameEventManager.OnGameReset += OnGameReset;
        }
    }

    void OnDestroy()
    {
        if(animator)
        {
            GameEventManager.OnGameReset -= OnGameReset;
        }
    }
	
    void OnGameReset()
    {
        if (animator != null)
        {
            animator.Stop();

            if (animator.playOnStart)
            {
                animator.Play();
            }
        }
    }

}
