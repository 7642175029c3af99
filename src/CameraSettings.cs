/*
 * Declares an empty class with a parameterless constructor and no state.
 */
using UnityEngine;

public class CameraSettings
{
	public CameraSettings()
	{

	}
}
