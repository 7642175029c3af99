/*
 * Moves an object along a cubic Bezier curve between a start pose and its placed pose, driven by
 * how close the player is. The start position is the placed position offset by the curve's end
 * point. Awake stores the placed pose as the end and derives the start. OnGameReset, also run from
 * OnEnable, sends the object back to the start in an idle state with fresh random sway values.
 * Start finds the player and builds a detached box collider at the end pose. Each Update checks
 * the state, then advances the timer, then writes the transform, so a state change shows in the
 * same frame.
 */
using UnityEngine;

/// <summary>
/// Synchronise a transform and the player position over a Bezier Curve
/// </summary>
public class AnimatedTransform : MonoBehaviour
{
    /// <summary>
    /// Bezier Curve parameters
    /// p0 = this.transform.position
    /// </summary>
	[BezierCurveAttribute]public BezierCurve bezierCurve;

	/// <summary>
	/// Curve percent. Useful with the playmaker action to synchronise this object with the player position
	/// </summary>
	[Range(0f, 1f)]public float time;

	Transform _playerTransform;
	float _sqrInDistance, _sqrOutDistance;
	AnimatedTransformState _state;
	Vector3 _startPosition;
	Vector3 _endPosition;
	Vector3 _positionDiff;
	Quaternion _endRotation;
	Quaternion _rotationDiff;

	TransformBoxCollider _bc;
	float _timer;

	PathSettings.Wise _settings;
	float _randomTimeOffset;
	float _randomSpeed;
	float _randomRotationSpeed;

    Vector3 _finishMove;
    float _finishMoveTimer;

	void Awake()
	{
		_endPosition = transform.position;
		_endRotation = transform.rotation;
		// With t = 1, u is 0 and CalculatePosition returns p3 exactly, so the start is the end
		// plus p3. Time runs from 1 at the start down to 0 at the end.
		_startPosition = _endPosition + CalculatePosition(1f, Vector3.zero, bezierCurve.p1, bezierCurve.p2, bezierCurve.p3);
		_settings = Tweakables.instance.pathSettings.wise;

		GameEventManager.OnGameReset += OnGameReset;
	}

	void OnDestroy()
	{
		GameEventManager.OnGameReset -= OnGameReset;
	}

    void OnEnable()
    {
        // OnEnable runs after Awake, so _settings is already filled when OnGameReset reads it.
        OnGameReset();
    }

	void Start()
	{
		GameState state = Helper.GetGameState(gameObject);

		PlayerPawn playerPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(state);
		if(playerPawn != null)
			_playerTransform = playerPawn.transform;
		else
		{
			Debug.LogWarning(name + "  :  can't find a player reference for state " + state + " \"AnimatedTransform\" component will be disable");
			// Disabling stops Update, but the collider below is still built.
			enabled = false;
		}

		CreateCollider();
	}

	void OnGameReset()
	{
		time = 1f;
		_timer = 1f;
		// Both distances are squared here so that CheckPlayerPosition can compare them with
		// sqrMagnitude. For example, an in-distance of 4 is stored as 16.
		_sqrInDistance = _settings.triggerInPlatformDistance;
		_sqrInDistance *= _sqrInDistance;
		_sqrOutDistance = _settings.triggerOutPlatformDistance;
		_sqrOutDistance *= _sqrOutDistance;
		_state = AnimatedTransformState.InitState;

		_randomTimeOffset = Random.Range(_settings.randomTimeOffsetRange.x, _settings.randomTimeOffsetRange.y);
		_randomSpeed = Random.Range(_settings.randomSpeedRange.x, _settings.randomSpeedRange.y);
		_randomRotationSpeed = Random.Range(_settings.randomRotationSpeedRange.x, _settings.randomRotationSpeedRange.y);

		// On the first OnEnable, Start has not yet built _bc, so it is null. Later resets
		// re-enable a collider that the finish move turned off.
		if(_bc != null)
			_bc.enabled = true;
	}

	void CreateCollider()
	{
		MeshRenderer mr = GetComponent<MeshRenderer>();
		
		if(mr != null)
		{
			_bc = new GameObject(name + " - Collider").AddComponent<TransformBoxCollider>();
			_bc.transform.parent = null;
			// The collider is unparented and sits at the end position, pushed along forward by
			// half the renderer's world bounds height.
			_bc.transform.position = _endPosition + transform.forward * mr.bounds.extents.y;
			_bc.transform.rotation = _endRotation;

            Quaternion rot = transform.rotation;
            // The rotation is swapped to the end pose for a moment so that the world-space bounds
            // are measured as they will be at the destination, then restored.
            transform.rotation = _endRotation;
			_bc.size = mr.bounds.size;
            transform.rotation = rot;
		}
		else
		{
			Debug.LogWarning(name + " : can't find a MeshRenderer on this object. Can't create e blocking collider for this AnimatedTransform");
		}
	}

	void Update()
	{
		CheckPlayerPosition();
		CalculateTime();
		UpdateTransform();
	}

	void CheckPlayerPosition()
	{
		if(_playerTransform == null || bezierCurve == null)
			return;

		// Distance is measured to the end position, not to where the object is now.
		float distance = (_endPosition - _playerTransform.position).sqrMagnitude;

		// This is hysteresis. Coming within the in-distance starts forward play, and only going
		// beyond the out-distance reverses it; between the two the state holds. DestinationReached
		// and Finish are never left here, only by OnGameReset.
		if(distance <= _sqrInDistance && (_state == AnimatedTransformState.InitState || _state == AnimatedTransformState.PlayingBackward))
			_state = AnimatedTransformState.PlayingForward;
		else if(distance >= _sqrOutDistance && _state == AnimatedTransformState.PlayingForward)
			_state = AnimatedTransformState.PlayingBackward;
	}

	void CalculateTime()
	{
		if(_state == AnimatedTransformState.PlayingForward)
		{
			// _timer falls by speedRate per second; a speedRate of 0.5 takes 2 seconds to go from
			// 1 to 0. The destination is reached only when the animation curve returns a value of
			// 0 or less.
			_timer = Mathf.Clamp01(_timer - Time.deltaTime * bezierCurve.speedRate);
			time = _settings.platformAnimationCurve.Evaluate(_timer);

			if(time <= 0)
			{
				_state = AnimatedTransformState.DestinationReached;
				// The offset is cleared so the finish move starts exactly at the end position and
				// runs along the object's down axis.
				_positionDiff = Vector3.zero;

                _finishMove = -transform.up * _settings.finishMoveMagnitude;
                _finishMoveTimer = 0;
			}
		}
		else if(_state == AnimatedTransformState.PlayingBackward)
		{
			_timer = Mathf.Clamp01(_timer + Time.deltaTime * bezierCurve.speedRate);
			time = _settings.platformAnimationCurve.Evaluate(_timer);

			if(time >= 1)
				_state = AnimatedTransformState.InitState;
		}
	}

	void UpdateTransform()
	{
		if(_state == AnimatedTransformState.InitState)
		{
			// The idle pose bobs along forward on a sine wave. Its rotation offset combines a sine
			// tilt about x with a spin about y that grows with Time.time.
			_positionDiff = transform.forward * Mathf.Sin(Time.time * _randomSpeed + _randomTimeOffset) * _settings.idleOffsetMagnitude;
			transform.position = _startPosition + _positionDiff;

			_rotationDiff.eulerAngles = Vector3.right * Mathf.Sin((Time.time + 1.3745f) * _randomSpeed + _randomTimeOffset) * _settings.idleTiltDegree
										+ Vector3.up * _randomRotationSpeed * Time.time;

			transform.eulerAngles = bezierCurve.startRotation + _rotationDiff.eulerAngles;
		}
		else if(_state == AnimatedTransformState.DestinationReached)
        {
            // The timer is capped at 2, so finishMoveCurve is sampled over 0 to 2. Reaching 2
            // clears the offset, disables the blocking collider and enters Finish, which leaves
            // the object at the end position.
            _finishMoveTimer = Mathf.Min(_finishMoveTimer + Time.deltaTime * _settings.finishMoveSpeed, 2);
            _positionDiff = _settings.finishMoveCurve.Evaluate(_finishMoveTimer) * _finishMove;

            if (_finishMoveTimer >= 2)
            {
                _positionDiff = Vector3.zero;
                if (_bc != null)
                    _bc.enabled = false;
                _state = AnimatedTransformState.Finish;
            }

            transform.position = _endPosition + _positionDiff;
        }
        else if(_state != AnimatedTransformState.Finish)
        {
            // While playing, the position is the curve point relative to the end. The Euler
            // rotation goes linearly from the end rotation at time 0 to startRotation at time 1,
            // and the leftover idle rotation is scaled by time so it is gone at the destination.
            Vector3 tmp = CalculatePosition(time, Vector3.zero, bezierCurve.p1, bezierCurve.p2, bezierCurve.p3);
            Vector3 tmpRot = _endRotation.eulerAngles + (bezierCurve.startRotation - _endRotation.eulerAngles) * time + _rotationDiff.eulerAngles * time;

            // The leftover idle offset shrinks at 1 unit per second, so leaving idle does not
            // jump.
            _positionDiff = Vector3.MoveTowards(_positionDiff, Vector3.zero, 1f * Time.deltaTime);
            tmp += _positionDiff;
            transform.position = _endPosition + tmp;
            transform.rotation = Quaternion.Euler(tmpRot);
        }
	}

	/// <summary>
	/// Cubic Bezier in Bernstein form. At t = 0.5 the weights are 0.125, 0.375, 0.375 and 0.125.
	/// </summary>
	public static Vector3 CalculatePosition(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		float u = 1 - t;
		float tt = t * t;
		float uu = u * u;
		float uuu = uu * u;
		float ttt = tt * t;

		Vector3 p = uuu * p0;
		p += 3f * uu * t * p1;
		p += 3f * u * tt * p2;
		p += ttt * p3;

		return p;
	}
}
