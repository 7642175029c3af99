/*
 * Drives a spinning stick model attached to a projectile. OnProjectileStart saves, then turns off,
 * parrying and environment collision and detaches the VFX; OnProjectileEnd restores all three.
 * Each LateUpdate computes a blend weight that ramps up over stickBlendDuration after start and
 * back down in the last stickBlendDuration of lifetime. It then sizes the stick between
 * defaultSize and targetSize by that weight, spins the projectile's physic transform and places
 * the model from it.
 */
using UnityEngine;

public class StickProjectileModel : ExternalProjectileModel
{
	public float rotationSpeed = -1200f;
	public float stickBlendDuration;
	public Transform bnStickTop;
	public Transform locStickBottom;
	public Transform locStickTop;
	public Transform pivot;
	public VFXLawStick vfx;

	public float size
	{
		get;
		private set;
	}

	public float targetSize
	{
		get;
		private set;
	}

	public float defaultSize
	{
		get;
		private set;
	}

	#region context menu functions
	/// <summary>
	/// Editor helper that measures the stick between the two locators and places the top bone and
	/// pivot with the same layout as UpdateSize.
	/// </summary>
	[ContextMenu("Set Pivot")]
	void SetPivot()
	{
		size = (locStickTop.position - locStickBottom.position).magnitude;
		Vector3 pos = bnStickTop.localPosition;
		pos.x = locStickBottom.localPosition.x - locStickTop.localPosition.x - size;
		bnStickTop.localPosition = pos;
		pos.x += size * 0.5f + locStickTop.localPosition.x;
		pivot.localPosition = pos;
	}
	#endregion

	float _stickBlendTimer;
	float _projectileAnimWeight = 1;
	bool _initialCanBeParried;
	bool _initialCollideWithEnvironment;
	float _projPhysicLocalYRot;
	Transform _vfxParent;

	public override void OnProjectileStart(Projectile projectile)
	{
		base.OnProjectileStart(projectile);
		_stickBlendTimer = Time.time;
		_projPhysicLocalYRot = 0;
		_projectileAnimWeight = 1;
		targetSize = 0;
		_initialCanBeParried = projectile.canBeParried;
		projectile.canBeParried = false;
		_initialCollideWithEnvironment = projectile.collideWithEnvironment;
		projectile.collideWithEnvironment = false;
		_vfxParent = vfx.transform.parent;
		vfx.transform.parent = null;
	}

	public override void OnProjectileEnd()
	{
		projectile.canBeParried = _initialCanBeParried;
		projectile.collideWithEnvironment = _initialCollideWithEnvironment;
		vfx.transform.parent = _vfxParent;
		base.OnProjectileEnd();
	}

	public override void SetSize(float newSize)
	{
		// defaultSize is the stick length read from the bones at call time, so later frames blend
		// from that length toward newSize.
		defaultSize = Mathf.Abs(locStickBottom.localPosition.x - (bnStickTop.localPosition.x + locStickTop.localPosition.x));
		targetSize = newSize;
		base.SetSize(newSize);
	}

	void UpdateSize(float newSize)
	{
		//add the translation due to the scale
		size = Mathf.Abs(locStickBottom.localPosition.x - (bnStickTop.localPosition.x + locStickTop.localPosition.x));
		// Shifts the model along its right axis by half the length change; growing from 4 to 6
		// moves it 1 unit.
		transform.position += transform.right * (newSize - size) * 0.5f;
		/// Update our parameters
		Vector3 pos = bnStickTop.localPosition;
		// The top bone sits newSize units from the bottom locator once the top locator's own
		// offset is removed, and the pivot sits halfway along.
		pos.x = locStickBottom.localPosition.x - locStickTop.localPosition.x - newSize;
		bnStickTop.localPosition = pos;
		/// Update our pivot
		pos.x += newSize * 0.5f + locStickTop.localPosition.x;
		pivot.localPosition = pos;
		size = newSize;
	}

	void LateUpdate()
	{
		if (projectile == null ||
			projectile.remainingLifeTime <= 0)
		{
			return;
		}

		UpdateProjectileWeight();

		// A targetSize of 0, set at start, means no resize has been requested.
		if (targetSize != 0)
		{
			UpdateSize(defaultSize + (targetSize - defaultSize) * _projectileAnimWeight);
		}
		// Accumulated spin angle, used as the target local yaw while blending.
		_projPhysicLocalYRot += rotationSpeed * Time.deltaTime;

		/// Rotate around the current position
		projectile.physic.RotateAround(projectile.physic.position, Vector3.up, rotationSpeed * Time.deltaTime);

		// While blending, the physic transform snaps to the pivot, then its local offset and
		// rotation are lerped by the weight toward zero and the accumulated yaw.
		if (_projectileAnimWeight < 1)
		{
			projectile.physic.position = pivot.position;
			projectile.physic.rotation = pivot.rotation;
			projectile.physic.localPosition = Vector3.Lerp(projectile.physic.localPosition, Vector3.zero, _projectileAnimWeight);
			projectile.physic.localRotation = Quaternion.Lerp(projectile.physic.localRotation, Quaternion.Euler(Vector3.up * _projPhysicLocalYRot), _projectileAnimWeight);
		}
		else
		{
			projectile.physic.localPosition = Vector3.zero;
			projectile.physic.localEulerAngles = new Vector3(0, projectile.physic.localEulerAngles.y, 0);
		}

		transform.position = projectile.physic.position;
		transform.right = projectile.physic.forward;
		// After the right axis is aligned with the physic forward, the model is moved once more by
		// its offset from the pivot.
		transform.position += transform.position - pivot.position;

		vfx.UpdateAoE(pivot.position, size);
	}

	void UpdateProjectileWeight()
	{
		float timer = projectile.remainingLifeTime;
		_projectileAnimWeight = 1;
		// A duration of zero or less turns blending off and keeps the weight at 1.
		if (stickBlendDuration <= 0)
		{
			return;
		}
		if (timer <= stickBlendDuration)
		{
			// Ramp-down near the end of life: with a duration of 0.5 and 0.2 s left, the weight is
			// 1 - 0.3/0.5 = 0.4.
			_projectileAnimWeight = 1.0f - ((stickBlendDuration - timer) / stickBlendDuration);
		}
		else if (_stickBlendTimer > 0)
		{
			// Ramp-up after start: 0.25 s in with a duration of 0.5 the weight is 0.5; once it
			// reaches 1 the timer is set to -1, so later frames stay at 1.
			_projectileAnimWeight = (Time.time - _stickBlendTimer) / stickBlendDuration;
			if (_projectileAnimWeight >= 1.0f)
			{
				_projectileAnimWeight = 1.0f;
				_stickBlendTimer = -1;
			}
		}
	}
}
