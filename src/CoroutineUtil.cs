using UnityEngine;
using System.Collections;

public static class CoroutineUtil
{
    /// <summary>
    /// Uses Time.realtimeSinceStartup instead of Time.realTimeSinceLevelLoad which allows to wait for a time defined in gametime and even during pauses
    /// </summary>
    public static IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            // While the game is unfocused the start moves forward with each frame, so unfocused
            // time does not count toward the wait.
            if (GameManager.IsAvailable() && GameManager.Instance.gameSubState ==  GameSubState.NotFocused)
            {
                // Unscaled delta is used so a zero time scale does not freeze the compensation.
                start += Time.unscaledDeltaTime;
            }
            yield return null;
        }
    }
}
