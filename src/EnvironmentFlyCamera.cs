/*
 * Free-flying camera driven either by mouse and keyboard axes or by a gamepad through InControl,
 * with useGamepad choosing the path. Both paths rotate first and then translate in local space.
 * Holding Fire1 or the right bumper grows totalRun each frame, so speed ramps up to a per-axis cap
 * of maxShift. Releasing halves totalRun each frame down to 1. The gamepad path accumulates yaw
 * and pitch and applies them on top of the rotation captured in Awake.
 */
using UnityEngine;

public class EnvironmentFlyCamera : MonoBehaviour {

	/*
	EDITOR CAM SCRIPT
	
	Simple fly camera, keyboard and mouse or gamepad.
	Horizontal / Vertical : basic movement
	Fire1 : Makes camera accelerate*/

	public float mainSpeed = 10.0f; //regular speed  
    public float shiftAdd = 50.0f; //multiplied by how long Fire1 is held.  Basically running  
    public float maxShift = 100.0f; //Maximum speed when holding Fire1  
    public float rotSens = 2.0f; //How sensitive it with mouse  
    private float totalRun = 1.0f;
	private Quaternion originalRotation;
	private float rotationX = 0f;
	private float rotationY = 0f;
	public bool useGamepad = false;

	public float minimumX = -360f;
	public float maximumX = 360f;
	public float minimumY = -60f;
	public float maximumY = 60f;

	void Awake()
	{
		originalRotation = transform.localRotation;
		if(useGamepad)
		{
			// The InControl manager is added only here, so it exists only when useGamepad is
			// already set at Awake.
			gameObject.AddComponent<InControl.InControlManager>();
		}
	}
	
	void Update()
	{
		if(useGamepad)
		{
			UpdateGamepad();
		}
		else
		{
			UpdateKeyboard();
		}
	}

	void UpdateKeyboard ()
	{
		// Mouse Y is negated so moving the mouse up pitches the view up; this path applies no
		// angle clamp.
		transform.eulerAngles += new Vector3(-Input.GetAxis ("Mouse Y"), Input.GetAxis ("Mouse X"), 0) * rotSens;

		//Keyboard commands
		Vector3 p = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		if (Input.GetButton("Fire1"))
		{
			totalRun += Time.deltaTime;
			// Example: after 0.5 s held, totalRun is 1.5, so full forward input gives 1.5 * 50 =
			// 75 units per second. Once it has been held for 1 s, the 100 cap holds.
			p  = p * totalRun * shiftAdd;
			p.x = Mathf.Clamp(p.x, -maxShift, maxShift);
			p.y = Mathf.Clamp(p.y, -maxShift, maxShift);
			p.z = Mathf.Clamp(p.z, -maxShift, maxShift);
		}
		else
		{
			// Halving with a floor of 1 resets the run ramp within a few frames of release.
			totalRun = Mathf.Clamp(totalRun * 0.5f, 1f, 1000f);
			p = p * mainSpeed;
		}

		p = p * Time.deltaTime;
		transform.Translate(p);
	}

	void UpdateGamepad()
	{
		Vector2 mov = InControl.InputManager.ActiveDevice.Direction;
		Vector2 rot = InControl.InputManager.ActiveDevice.RightStick.Vector;
		rotationX += rot.x * rotSens;  
		rotationY += rot.y * rotSens;
		rotationX = ClampAngle (rotationX, minimumX, maximumX);
		rotationY = ClampAngle (rotationY, minimumY, maximumY);
		Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
		Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, -Vector3.right);
		transform.localRotation = originalRotation * xQuaternion * yQuaternion;
		// Zeroes roll so the combined yaw and pitch never tilt the horizon.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0); 

		Vector3 p = new Vector3(mov.x, 0, mov.y);
		if (InControl.InputManager.ActiveDevice.RightBumper.IsPressed)
		{
			totalRun += Time.deltaTime;
			p  = p * totalRun * shiftAdd;
			p.x = Mathf.Clamp(p.x, -maxShift, maxShift);
			p.y = Mathf.Clamp(p.y, -maxShift, maxShift);
			p.z = Mathf.Clamp(p.z, -maxShift, maxShift);
		}
		else
		{
			totalRun = Mathf.Clamp(totalRun * 0.5f, 1f, 1000f);
			p = p * mainSpeed;
		}

		p = p * Time.deltaTime;
		transform.Translate(p);
	}
	
	/// <summary>
	/// Wraps the angle by 360 only once before clamping; for example, 400 becomes 40, which then
	/// lies within the -360 to 360 range.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp ( angle, min, max );
	}
}
