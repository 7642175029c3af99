/*
 * A single persistent instance measures the real time between consecutive Updates. It logs an
 * error when the gap reaches one second, and a warning when it reaches a tenth of a second.
 */
using UnityEngine;

public class DebugFrameLengthWatcher : MonoBehaviour
{
    private float lastFrameRealTime = -1;

    private static DebugFrameLengthWatcher instance;

    private void Awake()
    {
        // A second instance destroys its own GameObject, so only the first keeps measuring.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            lastFrameRealTime = Time.realtimeSinceStartup;
        }
    }

    private void Update()
    {
        if (Time.realtimeSinceStartup - lastFrameRealTime >= 1f)
        {
            // frameCount - 1 labels the frame that just ended, whose work filled the measured gap.
            Debug.LogError(
                "/!\\ CRITICAL /!\\ Update of frame " + (Time.frameCount - 1) + " took " +
                (Time.realtimeSinceStartup - lastFrameRealTime) + " - " + Time.realtimeSinceStartup);
        }
        else if(Time.realtimeSinceStartup - lastFrameRealTime >= 0.1f)
       {
            Debug.LogWarning("/!\\ Update of frame " + (Time.frameCount - 1) + " took " +
                             (Time.realtimeSinceStartup - lastFrameRealTime) + " - " + Time.realtimeSinceStartup);
        }

        lastFrameRealTime = Time.realtimeSinceStartup;
    }
}
