/*
 * Ensures the object has a PawnCutsceneRootMotionController by adding one on Awake when none is
 * found.
 */
using UnityEngine;

public class AddRootMotionControllerAtRuntime : MonoBehaviour
{
    private void Awake()
    {
        if (GetComponent<PawnCutsceneRootMotionController>() == null)
        {
            gameObject.AddComponent<PawnCutsceneRootMotionController>();
        }
    }
}
