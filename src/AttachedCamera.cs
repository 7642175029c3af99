/*
 * Declares a camera type that adds nothing to the shared BaseCamera behaviour.
 */
using UnityEngine;

public class AttachedCamera : BaseCamera
{
}
