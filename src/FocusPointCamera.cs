/*
 * Moves the camera from the pose it had on activation to a framing of the boss or the player,
 * holds it there, then asks to return to the previous camera. Activate records the start focus
 * point, rotation and distance and resets the timers. Each unpaused Update computes the target
 * pose and eases toward it over transitionToduration in unscaled seconds. It raises the
 * destination-reached event once, then counts freezeTime before requesting the previous camera.
 * The pose actually shown is written back to lastFocusPoint, lastRotation and lastDistance every
 * frame.
 */
using UnityEngine;

public class FocusPointCamera : BaseCamera
{
	private float freezeTimer { get; set; }
	private Vector3 startFocusPoint { get; set; }
	private Quaternion startRotation { get; set; }
	private float startDistance { get; set; }
	private float timer { get; set; }
	private FocusPointCameraSettings settings { get; set; }
	private bool destinationReached { get; set; }

	private int turnRight { get; set; }

	public override void Activate(Vector3 lastFocusPoint_, Quaternion lastRotation_, float lastDistance_, CameraSettings settings_)
	{
		base.Activate(lastFocusPoint_, lastRotation_, lastDistance_, settings_);
		// A direct cast, so settings of any other type throw InvalidCastException here.
		var _settings = (FocusPointCameraSettings)settings_;

		freezeTimer = 0.0f;
		startFocusPoint = lastFocusPoint_;
		startRotation = lastRotation_;
		startDistance = lastDistance_;
		timer = 0.0f;
		settings = _settings;
		destinationReached = false;
		// Zero means the turn side is not chosen yet; GetQuaternionRelativeToDirectionEx picks it
		// on the first update and keeps it for this activation.
		turnRight = 0;
	}

	protected override void Update()
	{
		// Paused or unfocused frames skip both the move and the timers, so the transition and the
		// freeze resume where they stopped.
		if(UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.Paused || UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.NotFocused)
			return;

		base.Update();

		Vector3 focusPoint;
		Quaternion rotation;
		float distance; 

		// Falls back to framing the player when focusBossOnly is off or no boss object exists.
		if (settings.focusBossOnly && bossGameObject)
		{
			focusPoint = bossGameObject.transform.position + Vector3.up * 1.0f;

			Vector3 forward;
			if (settings.angleRelativeToBossForward)
				forward = UnitySingleton<GameManager>.Instance.combat2DOn ? UnitySingleton<GameManager>.Instance.combat2dReference.forward : -bossGameObject.transform.forward;
			else
			{
				if (UnitySingleton<GameManager>.Instance.cameraArenaReference)
					forward = UnitySingleton<GameManager>.Instance.cameraArenaReference.forward;
				else
					forward = Vector3.forward;
			}

			rotation = GetQuaternionRelativeToDirectionEx(bossGameObject.transform.position, forward, settings.angleAroundX, settings.angleAroundY);
			distance = settings.zoomDistanceArena;
		}
		else
		{
			focusPoint = playerGameObject.transform.position + Vector3.up * 1.0f;

			Vector3 forward;
			if (settings.angleRelativeToBossForward)
				forward = UnitySingleton<GameManager>.Instance.combat2DOn ? UnitySingleton<GameManager>.Instance.combat2dReference.forward : playerGameObject.transform.forward;
			else
			{
				if (UnitySingleton<GameManager>.Instance.cameraArenaReference)
					forward = UnitySingleton<GameManager>.Instance.cameraArenaReference.forward;
				else
					forward = Vector3.forward;
			}

			rotation = GetQuaternionRelativeToDirectionEx(playerGameObject.transform.position, forward, settings.angleAroundX, settings.angleAroundY);
			distance = UnitySingleton<GameManager>.Instance.closeCombatModeOn ? settings.zoomDistanceCloseCombat : settings.zoomDistanceArena;
		}
		
		// The timer is clamped to the duration so the equality test further down can detect the
		// end exactly.
		if (timer < settings.transitionToduration)
		{
			timer += Time.unscaledDeltaTime;
			if (timer >= settings.transitionToduration)
				timer = settings.transitionToduration;
		}
		
		float t = timer / settings.transitionToduration;
		// Sine ease-out: at t = 0.5 the weight is sin(π/4) ≈ 0.707, so most of the move happens
		// early and it slows near the target.
		var exponential = Mathf.Sin(t * Mathf.PI * 0.5f);
		
		var interpolatedDistance = Mathf.Lerp(startDistance, distance, exponential);
		var interpolatedPosition = Vector3.Lerp(startFocusPoint, focusPoint, exponential);
		var interpolatedRotation = Quaternion.Slerp(startRotation, rotation, exponential);
		// Places the camera interpolatedDistance units behind the focus point along the rotation's
		// back axis; with identity rotation and distance 5 it sits 5 units along -Z from the
		// point.
		var cameraPosition = interpolatedPosition + interpolatedRotation * -Vector3.forward * interpolatedDistance;

		cam.transform.position = cameraPosition;
		cam.transform.rotation = interpolatedRotation;

		if (timer == settings.transitionToduration)
		{
			if(!destinationReached)
			{
				GameEventManager.FocusPointCameraDestinationReached();
				destinationReached = true;
			}

			// Once freezeTime is reached, the change request repeats on each later frame for as
			// long as this camera keeps updating.
			freezeTimer += Time.unscaledDeltaTime;
			if (freezeTimer >= settings.freezeTime)
				GameEventManager.RequestCameraChangeToPrevious();
		}

		lastFocusPoint = interpolatedPosition;
		lastRotation = interpolatedRotation;
		lastDistance = interpolatedDistance;
	}

	/// <summary>
	/// Looks along forwardDirection, then yaws by angleAroundY and pitches by angleAroundX. The yaw
	/// sign is fixed once per activation: a focus point left of the current view (local x &lt; 0)
	/// flips it, so 30 becomes -30.
	/// </summary>
	public Quaternion GetQuaternionRelativeToDirectionEx(Vector3 focusPoint, Vector3 forwardDirection, float angleAroundX, float angleAroundY)
	{
		if (turnRight == 0)
		{
			var inCameraSPW = cam.transform.InverseTransformPoint(focusPoint);
			turnRight = inCameraSPW.x < 0 ? 1 : -1;
		}

		if (turnRight > 0)
			angleAroundY *= -1.0f;

		var rotationAroundY = Quaternion.AngleAxis(angleAroundY, Vector3.up);
		var rotationAroundX = Quaternion.AngleAxis(angleAroundX, Vector3.right);
		return Quaternion.LookRotation(forwardDirection) * rotationAroundY * rotationAroundX;
	}
}
