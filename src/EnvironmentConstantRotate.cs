/*
 * Spins this object every frame about one of its own local axes, chosen in the inspector, at speed
 * degrees per second.
 */
using UnityEngine;

public class EnvironmentConstantRotate : MonoBehaviour
{
	public enum Axis
	{
		X,
		Y,
		Z
	}

	public Axis axis;
	Vector3 rotationAxis;
	public float speed;

	void Start()
	{
		switch(axis)
		{
		case Axis.X:
			rotationAxis = Vector3.right;
			break;
		case Axis.Y:
			rotationAxis = Vector3.up;
			break;
		case Axis.Z:
			rotationAxis = Vector3.forward;
			break;
		}
	}

	void Update()
	{
		// Scaling by frame time keeps the turn rate independent of frame rate.
		transform.Rotate(rotationAxis, speed * Time.deltaTime, Space.Self);
	}
}
