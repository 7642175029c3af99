/*
 * Each frame, including in edit mode, refreshes every weak and strong side and then aims
 * oldStrongside along dir flattened onto the horizontal plane, copying angle and range to it.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class StrongsideIndicator : MonoBehaviour
{
	private void Update()
	{
		for (int i = 0; i < this.weaksides.Length; i++)
		{
			this.weaksides[i].SetSide();
		}
		for (int j = 0; j < this.strongsides.Length; j++)
		{
			this.strongsides[j].SetSide();
		}
		this.SetStrongside();
	}

	public void SetStrongside()
	{
		Vector3 vector = this.dir;
		vector.y = 0f;
		// A vertical or zero dir keeps the previous facing.
		if (vector != Vector3.zero)
		{
			this.oldStrongside.transform.forward = vector.normalized;
		}
		this.oldStrongside.angle = this.angle;
		this.oldStrongside.range = this.range;
	}

	public RadialSide[] strongsides;

	public RadialSide[] weaksides;

	public RadialShaderController oldStrongside;

	public Vector3 dir;

	[Range(0f, 360f)]
	public float angle;

	public float range = 4f;
}
