/*
 * Reads one scale or local-position axis of a bone in every LateUpdate. It turns that value into
 * Transition and Opacity on the MazeOpticCamo attached to the same object, and only pushes them
 * when the result has changed since the last push.
 */
using UnityEngine;

[RequireComponent(typeof(MazeOpticCamo))]
public class MazeOpticCamoBone : MonoBehaviour {

	public enum BoneController {ScaleX, ScaleY, ScaleZ, LocalPosX, LocalPosY, LocalPosZ}

	public Transform bone;
	public BoneController boneController;

	private float value;
	private float lastValue;
	
	private MazeOpticCamo mazeOpticCamo;

	bool inverted = true;

	void Start () {
		mazeOpticCamo = GetComponent<MazeOpticCamo>();
		if (bone == null){
			bone = transform;
		}
	}
	
	void LateUpdate () {
		if (mazeOpticCamo == null){
			return;
		}
		
		value = GetControllerValue();
		
		// A raw value of exactly 1 leaves the camo untouched for this frame.
		if (value == 1f){
			return;
		}
		
		value ++;
		
		if (inverted){
			// Raw -1 becomes 0 after the increment and 1 after inverting; raw -0.5 gives 0.5; raw
			// 0 gives 0. Lerp clamps its input, so values outside this range pin to 0 or 1.
			value = Mathf.Lerp(1f, 0f, value);
		}


		if (value != lastValue){
			float transition = value;
			mazeOpticCamo.Transition = transition;
			
			// Full opacity up to 0.5, then falling to 0.05 at 1; for example, a value of 0.75
			// gives 0.5, which the lerp turns into 0.525.
			float opacity = value < 0.5f ? 1f : 1f - (value - 0.5f) * 2f;
			opacity = Mathf.Lerp(0.05f, 1f, opacity);
			
			mazeOpticCamo.Opacity = opacity;
			lastValue = value;
		}
		
		
	}

	public float GetControllerValue(){
		switch(boneController){
		case BoneController.ScaleX:
			return bone.localScale.x;
		case BoneController.ScaleY:
			return bone.localScale.y;
		case BoneController.ScaleZ:
			return bone.localScale.z;
		case BoneController.LocalPosX:
			return bone.localPosition.x;
		case BoneController.LocalPosY:
			return bone.localPosition.y;
		case BoneController.LocalPosZ:
			return bone.localPosition.z;
		}
		return 0;
	}
}
