/*
 * Re-applies cursor confinement after a resolution or fullscreen change: a coroutine frees the
 * cursor, waits one frame, then confines it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CursorLockStateHandler : MonoBehaviour
{
    private void Start()
    {
    }

    private void OnDestroy()
    {
    }

    private void OnResolutionChanged(Resolution current)
    {
        ResetCursorLockState();
    }

    private void OnFullscreenChanged(bool fullscreen)
    {
        ResetCursorLockState();
    }

    private void ResetCursorLockState()
    {
        StartCoroutine(ResetCursorLockStateNextFrame());
    }

    private IEnumerator ResetCursorLockStateNextFrame()
    {
        Cursor.lockState = CursorLockMode.None;
        // Yielding null resumes on the next frame, so the None state is applied for a frame before
        // Confined is set.
        yield return null;
        Cursor.lockState = CursorLockMode.Confined;
    }
}
