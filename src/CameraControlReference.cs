/*
 * Stores the object Helper.FindTransform returns for "ControlReference" at Start, only if that
 * object is active in the hierarchy.
 */
using UnityEngine;

public class CameraControlReference : MonoBehaviour
{
    public GameObject controlReference { get; set; }

	private void Start ()
	{
	    Transform referenceTransform = Helper.FindTransform(transform, "ControlReference");
        if (referenceTransform && referenceTransform.gameObject.activeInHierarchy)
            controlReference = referenceTransform.gameObject;
    }
}
