/*
 * Declares a ThirdPersonCamera subtype that adds or overrides no members.
 */
using UnityEngine;

public class ResidentEvilCamera : ThirdPersonCamera
{

}
