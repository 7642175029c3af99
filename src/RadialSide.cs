/*
 * Holds the settings for one radial sector (direction, angle and range) and pushes them onto an
 * assigned RadialShaderController. The overloads that take arguments store them first, and then
 * apply them. Every overload does nothing when no controller is assigned.
 */
using UnityEngine;

[System.Serializable]
public class RadialSide
{
	public RadialShaderController radialShaderController;
	public Vector3 dir;
	public float range;
	[Range(0,360f)]
	public float angle;
	
	public RadialSide()
	{
	}
	
	public void SetSide()
	{
		if (radialShaderController)
		{
			Vector3 flatDir = dir;
			flatDir.y = 0;
			if(flatDir != Vector3.zero)
				radialShaderController.transform.forward = flatDir.normalized;
			
			radialShaderController.angle = angle;
			radialShaderController.range = range;
		}
	}
	
	/// <summary>
	/// Only the range changes here, so the controller's active state and facing stay as they were.
	/// </summary>
	public void SetSide(float newRange)
	{
		if (radialShaderController)
		{
			range = newRange;
			radialShaderController.range = range;
		}
	}
	
	public void SetSide(Vector3 newDir, float newAngle)
	{
		if (radialShaderController)
		{
			dir = newDir;
			angle = newAngle;
			// An angle of exactly 0 hides the controller's object instead of drawing an empty
			// sector, and the stored dir keeps its y.
			if(angle == 0)
			{
				radialShaderController.gameObject.SetActive(false);
			}
			else
			{
				radialShaderController.gameObject.SetActive(true);
				
				// This zeroes y on the stored field itself, unlike SetSide(), which flattens a
				// copy; a straight up or down dir leaves the facing unchanged.
				dir.y = 0;
				if(dir != Vector3.zero)
					radialShaderController.transform.forward = dir.normalized;
				
				radialShaderController.angle = angle;
			}
		}
	}
	
	public void SetSide(Vector3 newDir, float newAngle, float newRange)
	{
		if (radialShaderController)
		{
			dir = newDir;
			angle = newAngle;
			range = newRange;
			if(angle == 0)
			{
				radialShaderController.gameObject.SetActive(false);
			}
			else
			{
				radialShaderController.gameObject.SetActive(true);
				
				dir.y = 0;
				if(dir != Vector3.zero)
					radialShaderController.transform.forward = dir.normalized;
				
				radialShaderController.angle = angle;
				radialShaderController.range = range;
			}
		}
	}
}
