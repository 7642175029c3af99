/*
 * After the player first enters the trigger, animation i plays once the elapsed time reaches
 * delays[i] and all earlier animations have played; delays needs at least one entry per animation.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class AnimationTriggerer : MonoBehaviour
{
	public Animation[] animations;
	public float[] delays;

	float _timer;
	int currentAnim;
	bool _init;

	void OnTriggerEnter(Collider other)
	{
		if(!other.CompareTag(NORRELIAStrings.tagPlayer) || _init)
			return;

		_init = true;
		_timer = 0;
	}

	void Update()
	{
		if(!_init)
			return;

		// A while loop rather than an if lets several animations whose delays have passed start in
		// the same frame.
		while (currentAnim < animations.Length && _timer >= delays[currentAnim])
		{
			animations[currentAnim].Play();
			currentAnim++;
		}

		_timer += Time.deltaTime;
	}
}
