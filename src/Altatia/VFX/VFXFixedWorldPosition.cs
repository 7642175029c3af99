/*
 * Pins the chosen world axes of this object to WorldPosition each LateUpdate and leaves the other
 * axes free; Awake can detach the object from its parent first.
 */
using UnityEngine;

namespace Altatia.VFX
{
public class VFXFixedWorldPosition : MonoBehaviour
{
    public bool X, Y, Z;
    public bool Unparent;
    public Vector3 WorldPosition = Vector3.zero;

    void Awake()
    {
        if (Unparent)
        {
            transform.parent = null;
        }
    }

    void LateUpdate()
    {
        if (X && Y && Z)
        {
            transform.position = WorldPosition;
        }
        else
        {
            // E.g. with only Y set, x and z keep moving and y stays fixed.
            transform.position = new Vector3(
            X ? WorldPosition.x : transform.position.x,
            Y ? WorldPosition.y : transform.position.y,
            Z ? WorldPosition.z : transform.position.z);
        }
    }
}

}
