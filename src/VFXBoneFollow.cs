/*
 * Copies a target transform's world position and rotation onto this object every frame, in edit
 * mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VFXBoneFollow : MonoBehaviour {
    public Transform boneToFollow;
		
    void Update () {
        if(!boneToFollow) 
            return;
        this.transform.position = boneToFollow.position;
        this.transform.rotation = boneToFollow.rotation;
	}
}
