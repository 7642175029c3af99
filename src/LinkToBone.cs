using UnityEngine;

/// <summary>
/// Parents this object to a bone on Awake, optionally snapping to a stored offset and angle.
/// </summary>
public class LinkToBone : MonoBehaviour 
{
	[Tooltip("Parent to this on Awake")]
	public Transform linkTo;

	[Tooltip("Init Local Position and Local Rotation")]
	public bool snapToBone;

	[HideInInspector] public bool useLocalOffset;
	[HideInInspector] public Vector3 localOffset;

	[HideInInspector] public bool useLocalEulerAngles;
	[HideInInspector] public Vector3 localEulerAngles;

	void Awake() 
	{
		InitLink();
	}

	public void InitLink()
	{
		if(linkTo == null) return;  //needs a target
		// Sets the parent with world position kept, so without snapToBone the object stays where
		// it was.
		transform.parent = linkTo;
		
		if(snapToBone)
		{
			if(useLocalOffset) 
				transform.localPosition = localOffset;  
			else
				transform.localPosition = Vector3.zero;    //default needs to be initialised to zero when used in another component, will not work otherwise

			if(useLocalEulerAngles)
				transform.localEulerAngles = localEulerAngles;
			else
				transform.localRotation = Quaternion.identity;
		}
	}	

	//utility to get and set this values (i.e. if need to move it to new bone)
	[ContextMenu("GetLocalOffset")]
	public void GetLocalOffsetFromBone()
	{
		if(linkTo == null)
		{
			Debug.LogWarning("No LinkTo Bone Transform", gameObject);
			return;
		}

		// Stores the current world position in the bone's space so InitLink can restore it under a
		// new bone.
		localOffset = linkTo.InverseTransformPoint(transform.position); //Note(!) this inverse method is only needed in editor - should be more efficient to reverse the link and vice-versa when doing the offset at runtime
	}

	//utility to get and set this values (i.e. if need to move it to another bone)
	[ContextMenu("GetLocalAngles")]
	public void GetLocalAnglesFromBone()
	{   
		if(linkTo == null)
		{
			Debug.LogWarning("No LinkTo Bone Transform", gameObject);
			return;
		}

		//temp point at nothing and get local angles in relation to 
		var tempParent = transform.parent;
		// Reparents for a moment so the local angles come out relative to the bone, then restores
		// the old parent.
		transform.parent = linkTo;
		localEulerAngles = transform.localEulerAngles;
		transform.parent = tempParent;
	}   

	[ContextMenu("SyncLocals")]
	public void SyncLocals()
	{
		// Places the object at the stored pose without changing its parent, so offsets can be
		// checked in the editor.
		if(linkTo == null)
		{
			Debug.LogWarning("No LinkTo Bone Transform", gameObject);
			return;
		}

		if(useLocalOffset)
			transform.position = linkTo.TransformPoint(localOffset);
		else
			transform.position = linkTo.position;

		if(useLocalEulerAngles)
		{
			var tempParent = transform.parent;
			transform.parent = linkTo;
			transform.localEulerAngles = localEulerAngles;
			transform.parent = tempParent;
		}
		else
			transform.rotation = linkTo.rotation;
	}
}
