/*
 * Holds a global toggle and spawns a coloured sphere at a world position. Its collider is removed
 * so it neither collides nor blocks raycasts, and the sphere is destroyed after lifeSpan seconds.
 */
using UnityEngine;

public static class DebugDodgeDestination {

    public static bool DebugDodgeDestinationActive = false;

    public static void DisplayDodgeDestination(Vector3 dodgeDestination, float radius, Color color, float lifeSpan = 2.0f)
    {
        GameObject debugPrimitive = GameObject.CreatePrimitive(PrimitiveType.Sphere);

        GameObject.Destroy(debugPrimitive.GetComponent<Collider>());

        debugPrimitive.GetComponent<MeshRenderer>().material.color = color;
        debugPrimitive.transform.position = dodgeDestination;
        // The sphere primitive has a diameter of 1, so the scale is twice the radius; radius 0.5
        // gives scale 1.
        radius *= 2.0f;
        debugPrimitive.transform.localScale = new Vector3(radius, radius, radius);
        GameObject.Destroy(debugPrimitive, lifeSpan);
    }

}
