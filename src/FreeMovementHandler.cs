using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Steers a minion by blending direction criteria, limiting how fast the heading turns, and fanning
/// raycasts around obstacles.
/// </summary>
public class FreeMovementHandler : MonoBehaviour
{
    public float speed      = 8f;
    public float safeDistance = 3f;

    public FreeMovementCriterion.ECriterionType[] criteria = null;
    private List<FreeMovementCriterion> _criteria;

    private NavMeshAgent _navMeshAgent = null;
    private Vector3 lastFreeMovementDirection = Vector3.zero;
    private int currentFreeMovementAngleTest = 0;
    private float lastFreeMovementAngularSpeed = 0f;

    private const float delayBetweenTwoDirectionChanges = 0.5f;
    private float lastDirectionChangeDate = -1f;

    void Start()
    {
        _criteria = new List<FreeMovementCriterion>();
        if (criteria != null)
        {
            foreach (int i in criteria)
            {
                _criteria.Add(FreeMovementCriterion.GetCriteria(Helper.GetInt(i)));
            }
        }
        // AvoidBullets is dropped; stepping i back keeps the next entry from being skipped after
        // RemoveAt.
        for (int i = 0; i < _criteria.Count; ++i)
        {
            if (_criteria[i].GetCriterionType() == (int)FreeMovementCriterion.ECriterionType.AvoidBullets)
            {
                Debug.LogWarning("Warning: free movement criterion AvoidBullets is for pawns only!");
                _criteria.RemoveAt(i);
                --i;
            }
        }
        // With no usable criteria, the minion defaults are used so Update always has something to
        // follow.
        if (_criteria.Count == 0)
        {
            _criteria = FreeMovementCriterion.GetDefaultCriteriaForMinion();
        }
        foreach (FreeMovementCriterion criterion in _criteria)
        {
            criterion.OnEnter(transform);
        }
        _navMeshAgent = GetComponent<NavMeshAgent>();
        if (_navMeshAgent)
        { _navMeshAgent.speed = speed; }
    }

    public void StopFreeMovement()
    {
        enabled = false;
    }

    public void BeginFreeMovement()
    {
        enabled = true;
        currentFreeMovementAngleTest = 0;
        // Carries the current agent velocity over so smoothing starts from the real heading
        // instead of snapping.
        lastFreeMovementDirection = _navMeshAgent ? _navMeshAgent.velocity.normalized : Vector3.zero;
        lastFreeMovementAngularSpeed = 0f;
        lastDirectionChangeDate = Time.time;
        if (_navMeshAgent)
        { _navMeshAgent.speed = speed; }
        for (int i = 0; i < _criteria.Count; ++i)
        {
            _criteria[i].OnEnter(transform);
        }
    }

    void Update()
    {
        // Paused frames are skipped, since the smoothing below divides by deltaTime.
        if (Time.deltaTime == 0) { return; }

        Vector3 direction = Vector3.zero;

        // Evaluate the criteria and determine the average direction resulted from them
        float nbRounds = 1f;
        for (int i = 0; i < _criteria.Count; ++i)
        {
            FreeMovementCriterion criterion = _criteria[i];
            Vector3 criterionDirection = criterion.GetMovementDirection(lastFreeMovementDirection, transform);
            if (criterionDirection.x != 0 || criterionDirection.y != 0 || criterionDirection.z != 0)
            { // avoid dividing by zero
                // A criterion pointing against the blend so far (dot below -0.01) is dropped
                // unless the blend is still near zero.
                if (nbRounds == 1 || (Vector3.Dot(criterionDirection, direction) >= -0.01f || direction.sqrMagnitude < 0.01f))
                { // only keep the criterion if it's not contradicting the ones calculated before.
                    if (nbRounds == 1)
                    {
                        direction = criterionDirection;
                    }
                    else
                    {
                        // Later criteria weigh less: with nbRounds 1.4 the new one counts 1/1.4 of
                        // the current blend before normalising.
                        direction = (direction + criterionDirection / nbRounds) / (1f + 1f / nbRounds);
                    }
                    nbRounds += 0.4f;
                }
            }
        }

        // Smooth-out movements
        if (lastFreeMovementDirection.x != 0 || lastFreeMovementDirection.y != 0 || lastFreeMovementDirection.z != 0)
        {
            float deltaTime = Time.deltaTime;

            // Compare the calculated direction with the previous one to determine the change
            float oldNorm = direction.magnitude;
            Vector3 directionChange = (lastFreeMovementDirection - direction) / deltaTime;
            float directionChangeNorm = directionChange.magnitude;

            // Handle too much change
            bool canChangeDirectionAgain = (lastDirectionChangeDate + delayBetweenTwoDirectionChanges < Time.time);
            float maxAngularAcceleration = 2f;
            // Change rate is per second; with 2 as the cap and deltaTime 0.02, a heading change of
            // more than 0.04 units is too much.
            if (directionChangeNorm > maxAngularAcceleration)
            {
                // Sharp changes are accepted at most once every 0.5 s; between them the change is
                // capped at the maximum rate.
                if (canChangeDirectionAgain)
                { // Minion will change its mind: mouvement changes 
                    lastDirectionChangeDate = Time.time;
                }
                else
                { // Minion cannot brutally change its mind: the mouvement change is limited.
                    // Steps from the previous direction toward the new one by
                    // maxAngularAcceleration * deltaTime only.
                    direction = -directionChange * deltaTime * maxAngularAcceleration / directionChangeNorm + lastFreeMovementDirection;
                    directionChangeNorm = maxAngularAcceleration;
                    oldNorm = direction.magnitude;
                }
            }

            // Evaluate the angularSpeed
            float angle = Helper.GetOrientedAngleDegrees(lastFreeMovementDirection, direction);
            float angularSpeed = (oldNorm * angle) / deltaTime;

            // Test its max 
            float rotationAngularSpeed = angularSpeed;
            float angularAcceleration = (angularSpeed - lastFreeMovementAngularSpeed) / deltaTime;
            float maxVitesseRotation = 180f;
            bool applyRotation = true;
            if (Mathf.Abs(oldNorm * angularAcceleration) > maxVitesseRotation)
            {
                if (canChangeDirectionAgain)
                { // Minion will change its mind: mouvement changes 
                    lastDirectionChangeDate = Time.time;
                    rotationAngularSpeed = 0f;
                    applyRotation = false;
                }
                else
                {
                    rotationAngularSpeed = Mathf.Sign(angularSpeed - lastFreeMovementAngularSpeed) * maxVitesseRotation * deltaTime + lastFreeMovementAngularSpeed;
                }
            }

            // Apply the rotation to direction: change the direction according to the authorized rotation speed
            float maxVitesseLineaire = 180f;
            if (Mathf.Abs(oldNorm * rotationAngularSpeed) > maxVitesseLineaire)
            {
                rotationAngularSpeed = Mathf.Clamp(rotationAngularSpeed, -maxVitesseLineaire, maxVitesseLineaire);
            }
            if (rotationAngularSpeed != angularSpeed && applyRotation)
            {
                // Rotates the direction back by the part of the turn that was not allowed this
                // frame.
                direction = Quaternion.AngleAxis((rotationAngularSpeed - angularSpeed) * deltaTime, Vector3.up) * direction;
            }
            lastFreeMovementAngularSpeed = rotationAngularSpeed;
        }

        // Find an impact-free direction using raycasts if needed
        Vector3 projectedPosition = direction;
        Vector3 testedPosition = transform.position + projectedPosition * safeDistance;
        int angleValidityAttempts = currentFreeMovementAngleTest;
        float rotationOffsetStep = 7; //angle in degrees of the step of the loop size (1st attempt: rotation 0°, 2nd attempt: rotation +7°, 3rd attempt: rotation -7°, 4th attempt: rotation +14°, 5th attempt: rotation -14°...)
        if ((projectedPosition.x != 0 || projectedPosition.y != 0 || projectedPosition.z != 0))
        {
            // Fan search starts from the last successful offset and tries about 12 alternating
            // turns (0, +7, -7, +14...) per frame.
            while (angleValidityAttempts < (int)(90 / rotationOffsetStep) + currentFreeMovementAngleTest &&
                   Helper.IsPathBlocked(transform.position, testedPosition, true, true, true))
            { // The try hit something, we try another direction
                ++angleValidityAttempts;
                projectedPosition = Quaternion.AngleAxis(((angleValidityAttempts % 2 == 0) ? 1 : -1) * rotationOffsetStep * ((angleValidityAttempts + 1) / 2), Vector3.up) * direction;
                testedPosition = transform.position + projectedPosition * safeDistance;
            }
            // Remembers one step short of the found offset so the next frame resumes near it.
            if (currentFreeMovementAngleTest < angleValidityAttempts)
            { currentFreeMovementAngleTest = angleValidityAttempts - 1; }
        }
        // Compares against the bare limit, not limit plus start offset; the stored offset restarts
        // from 0 whenever the minion stays still this frame.
        if (angleValidityAttempts >= (int)(90 / rotationOffsetStep))
        { // Even all direction are blocked, we don't move anymore
            currentFreeMovementAngleTest = 0;
            return;
        }

        // Move
        lastFreeMovementDirection = projectedPosition;
        if (_navMeshAgent)
        {
            _navMeshAgent.Move(projectedPosition * Time.deltaTime * _navMeshAgent.speed);
        }
        else
        {
            transform.position = transform.position + projectedPosition * Time.deltaTime * speed;
        }
    }

}
