/*
 * Moves the pawn through PawnController.ExecuteMove in two ways: a decaying force that AddImpulse
 * builds up and Update applies each frame, and a coroutine started by Move that covers a set
 * distance at constant speed. StopCurrentImpulse clears both ways, while a game reset stops only
 * the coroutine.
 */
using System.Collections;
using UnityEngine;

public class ImpulseReceiver : MonoBehaviour
{
    private PawnController pawnController;
    public float mass = 1;
    public float recoverSpeed = 5;

    Vector3 force = Vector3.zero;
    private Coroutine moveCoroutine;

    private void Start()
    {
        pawnController = GetComponent<PawnController>();
        GameEventManager.OnGameReset += OnGameReset;
    }

    private void OnDestroy()
    {
        GameEventManager.OnGameReset -= OnGameReset;    
    }

    void OnGameReset()
    {
        if (moveCoroutine != null)
        {
            StopCoroutine(moveCoroutine);
        }
    }

    void Update()
    {
        // Below a magnitude of 0.2 the force is snapped to zero, so the Lerp decay ends instead of
        // shrinking toward zero forever.
        if (force.magnitude > 0.2f)
        {
            pawnController.ExecuteMove(force * Time.deltaTime);
        }
        else
        {
            force = Vector3.zero;
        }
        if (force != Vector3.zero)
        {
            // The decay depends on frame rate: with recoverSpeed 5 at 60 fps, each frame keeps
            // about 92% of the force.
            force = Vector3.Lerp(force, Vector3.zero, recoverSpeed * Time.deltaTime);
        }
    }

    public void AddImpulse(Vector3 dir, float impulse)
    {
        dir.Normalize();
        // A downward component is mirrored upward, so an impulse never pushes the pawn down.
        if (dir.y < 0)
        {
            dir.y = -dir.y;
        }

        // Impulses add up, and a larger mass scales each one down.
        force += dir.normalized * impulse / mass;
    }

    public void Move(Vector3 dir, MoveSettings moveSettings)
    {
        // Only the most recent coroutine is stored, so StopCurrentImpulse and OnGameReset act on
        // that one.
        moveCoroutine = StartCoroutine(MoveAtConstantSpeed(dir, moveSettings));
    }
    

    IEnumerator MoveAtConstantSpeed(Vector3 dir, MoveSettings moveSettings)
    {
        Vector3 direction = dir.normalized;
        float speed = moveSettings.speed;
        float distance = moveSettings.distance;
        
        while (distance > 0)
        {
            float moveDistance = speed * Time.deltaTime;
            // Clamping the last step keeps the total travel equal to the distance. For example,
            // 1.0 at 0.3 per frame moves 0.3, 0.3, 0.3, then 0.1.
            moveDistance = Mathf.Min(distance, moveDistance);
            distance -= moveDistance;
            pawnController.ExecuteMove(direction * moveDistance);
            yield return null;
        }
    }

    

    public void StopCurrentImpulse()
    {
        if (moveCoroutine != null)
        {
            StopCoroutine(moveCoroutine);
        }
        force = Vector3.zero;
    }
}
