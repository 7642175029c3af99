/*
 * Rotates the object by anglesPerSeconds degrees each fixed step, and puts back the rotation it
 * had when enabled once it is disabled.
 */
using UnityEngine;

public class AutoRotateFixedUpdate : MonoBehaviour
{
    public Vector3 anglesPerSeconds;
	private Quaternion _oldRotation;

	void OnEnable()
	{
		_oldRotation = transform.rotation;
	}

	void OnDisable()
	{
		transform.rotation = _oldRotation;
	}

	void FixedUpdate()
    {
		transform.Rotate(anglesPerSeconds);
    }
}
