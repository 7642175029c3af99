using UnityEngine;

public class AutoRotate : MonoBehaviour
{

    /// <summary>
    /// Degrees per second around the local Y axis; negative values rotate the other way.
    /// </summary>
    public float anglePerSeconds = 90f;

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime so speed does not depend on frame rate.
        transform.Rotate(0f, anglePerSeconds * Time.deltaTime, 0f);
    }
}
