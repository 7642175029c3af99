using UnityEngine;

public class CameraTurntable : MonoBehaviour
{
	public Transform target = null;
	public float speed = 20f;
	
	// Use this for initialization
	void Awake ()
	{
		// Parenting to the target makes the camera follow it as it moves.
		if(target)
			transform.parent = target;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Orbits the world origin when no target is set; speed is in degrees per second.
		if(target)
			transform.RotateAround(target.position, Vector3.up, speed * Time.deltaTime);
		else
			transform.RotateAround(Vector3.zero, Vector3.up, speed * Time.deltaTime);
	}
}
