/*
 * Forwards each render of this tile, together with the camera drawing it, to the planar reflection
 * and water components.
 */
using UnityEngine;
[ExecuteInEditMode]
public class WaterTile : MonoBehaviour
{
	public PlanarReflection reflection;
	public WaterBase waterBase;
	public WaterTile()
	{
	}
	public void Start()
	{
		AcquireComponents();
	}
	/// <summary>
	/// Unassigned references come from the parent if there is one and otherwise from this object; a
	/// parent lacking the component leaves the reference null.
	/// </summary>
	private void AcquireComponents()
	{
		if (!reflection)
		{
			if (transform.parent)
			{
				reflection = (PlanarReflection)transform.parent.GetComponent<PlanarReflection>();
			}
			else
			{
				reflection = (PlanarReflection)transform.GetComponent<PlanarReflection>();
			}
		}
		if (!waterBase)
		{
			if (transform.parent)
			{
				waterBase = (WaterBase)transform.parent.GetComponent<WaterBase>();
			}
			else
			{
				waterBase = (WaterBase)transform.GetComponent<WaterBase>();
			}
		}
	}
	/// <summary>
	/// Unity calls this once for each camera about to render the tile, and Camera.current is that
	/// camera here.
	/// </summary>
	public void OnWillRenderObject()
	{
		if (reflection)
		{
			reflection.WaterTileBeingRendered(transform, Camera.current);
		}
		if (waterBase)
		{
			waterBase.WaterTileBeingRendered(transform, Camera.current);
		}
	}
}
