/*
 * Turns a wall around its vertical axis at a constant speed until the player reaches a wait point
 * assigned to it. It then slows down and stops at one of the preset angles, on the side of the
 * wait point's direction that matches the spin direction. The shared static currentWaitPoint
 * carries the player's arrival from RotatingWallWaitPoint. Stopping disables the component and
 * raises destinationReached and OnStop. Game reset enables the wall again and clears the wait
 * point.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class RotatingWall : MonoBehaviour
{
    //----------------------------------------------------------------------------------
    // Variables
    //----------------------------------------------------------------------------------
    public static RotatingWallWaitPoint currentWaitPoint;
    public float rotationSpeed;
    /// <summary>
    /// How many degrees from the stop angle the slowdown begins.
    /// </summary>
    public float decelerationStartAngle = 10f;
    public bool clockWise;
    public AnimationCurve rotationSpeedEndCurve;
    /// <summary>
    /// Stop angles in degrees. Awake sorts them and maps them into [0, 360).
    /// </summary>
    public float[] angles;

    public float gizmosRadius;
    public float gizmosHeight;

    private float _currentRotationSpeed;
    /// <summary>
    /// 1000 marks "not yet computed", because a real angle never goes above 360.
    /// </summary>
    private float _nearestAngle = 1000f;
    private float _targetAngle = 1000f;
    //----------------------------------------------------------------------------------
    // Event
    //----------------------------------------------------------------------------------
    public event Action destinationReached;
    public event Action OnStart;
    public event Action OnStop;

    private void Awake()
    {
        for (int i = 0; i < angles.Length; i++)
        {
            if (angles[i] < 0)
            {
                // Wraps negatives once: -90 becomes 270 and 450 becomes 90 after the modulo.
                // Values below -360 would stay negative.
                angles[i] += 360;
            }
            angles[i] = angles[i] % 360;
        }
        // FindNearestAngle relies on ascending order.
        Array.Sort(angles);

        // The sign carries the direction: positive when clockWise is set, negative otherwise,
        // whatever sign the inspector value had.
        rotationSpeed = (clockWise) ? Mathf.Abs(rotationSpeed) : -Mathf.Abs(rotationSpeed);
        _currentRotationSpeed = rotationSpeed;
        GameEventManager.OnGameReset += OnGameReset;
    }

    private void OnEnable()
    {
        if (OnStart != null)
            OnStart.Invoke();
    }

    private void OnDestroy()
    {
        GameEventManager.OnGameReset -= OnGameReset;
    }

    void OnGameReset()
    {
        enabled = true;
        _currentRotationSpeed = rotationSpeed;
        currentWaitPoint = null;
    }

    void Update()
    {
        // Turns first, then measures, so the angles below reflect this frame's movement.
        transform.Rotate(Vector3.up * _currentRotationSpeed * Time.deltaTime);

        if(currentWaitPoint)
        {
            if (currentWaitPoint.assignedWall == this)
            {
                // The target angle is recomputed each frame because the wall's forward vector
                // changes as it turns.
                CalculateTargetAngle();

                // The stop angle is chosen once per wait point and then kept until
                // currentWaitPoint is cleared.
                if(_nearestAngle == 1000f)
                {
                    FindNearestAngle();
                }

                float distanceToNearestAngle = Mathf.Abs(_targetAngle - _nearestAngle);
                if(distanceToNearestAngle <= decelerationStartAngle)
                {
                    if(Mathf.Abs(_currentRotationSpeed) > 0.1f)
                    {
                        // The curve input goes from 0 at the start of the slowdown zone to 1 at
                        // the stop angle. With decelerationStartAngle 10 and a distance of 4, the
                        // input is 0.6.
                        _currentRotationSpeed = rotationSpeed * rotationSpeedEndCurve.Evaluate((decelerationStartAngle - distanceToNearestAngle)/decelerationStartAngle);
                    }
                    else
                    {
                        // Speeds of 0.1 or below are held at 0.1 in the spin direction so the wall
                        // keeps creeping toward the angle.
                        _currentRotationSpeed = (clockWise) ? 0.1f : -0.1f;
                    }

                    // Stops when within 0.01 degrees, or when the curve has turned the speed to
                    // the opposite sign of rotationSpeed.
                    if(Mathf.Abs(_targetAngle - _nearestAngle) <= 0.01f || !Helper.SameSign(_currentRotationSpeed, rotationSpeed))
                    {
                        if( destinationReached != null) destinationReached();
                        enabled = false;
                        // Turns by the remaining difference after disabling, so no further Update
                        // moves the wall.
                        transform.Rotate(Vector3.up, _targetAngle - _nearestAngle);
                        if ( OnStop!=null ) OnStop();
                    }
                }
            }
        }
        else
        {
            // Clearing the wait point resets the stop angle so a later wait point picks a fresh
            // one.
            _nearestAngle = 1000f;
        }

    }

    void CalculateTargetAngle()
    {
        Vector3 direction = currentWaitPoint.transform.position - transform.position;
        direction.y = 0;

        // Measured from the wall's forward vector to the flattened direction of the wait point.
        _targetAngle = Helper.GetPositiveAngle(transform.forward, direction);
    }

    void FindNearestAngle()
    {
        // Finds the two sorted angles around the target. Clockwise takes the lower one and the
        // other direction takes the upper one. With angles {0, 90, 180, 270} and a target of 120,
        // the result is 90 clockwise or 180 otherwise.
        for(int i = 0; i < angles.Length-1; ++i)
        {
            if(angles[i] <= _targetAngle && angles[i + 1] >= _targetAngle)
            {
                if (clockWise)
                {
                    _nearestAngle = angles[i];
                }
                else
                {
                    _nearestAngle = angles[i+1];
                }
                return;
            }
        }

        // A target outside every pair wraps around. A target of 300 gives 270 clockwise or 0
        // otherwise.
        _nearestAngle = (clockWise) ? angles[angles.Length - 1] : angles[0];
    }

    void OnDrawGizmosSelected()
    {
        if (angles != null)
        {
            foreach (float angle in angles)
            {
                // The chosen stop angle is drawn red, and the others green.
                if (angle == _nearestAngle)
                {
                    Gizmos.color = Color.red;
                }
                else
                {
                    Gizmos.color = Color.green;
                }

                Gizmos.DrawSphere(transform.position + Vector3.up * gizmosHeight + Quaternion.Euler(Vector3.up * angle) * transform.forward * gizmosRadius, 1);
            }

            // The cyan sphere marks the target angle once it has been computed.
            if (_targetAngle != 1000f)
            {
                Gizmos.color = Color.cyan;
                Gizmos.DrawSphere(transform.position + Vector3.up * gizmosHeight + Quaternion.Euler(Vector3.up * _targetAngle) * transform.forward * gizmosRadius, 1);
            }
        }
    }

}
