/*
 * Collects the Light on each direct child at Start and, every frame, passes testColor to SetColor
 * for all of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvironmentLightsGroup : MonoBehaviour
{
	public Color color;
	public Color testColor;
	List<Light> lights = new List<Light>();
	
	void Start ()
	{
		foreach(Transform child in transform)
		{
			lights.Add(child.gameObject.GetComponent<Light>());
		}
	}
	
	void Update ()
	{
		SetColor(testColor);
	}
	
	public void SetColor(Color value)
	{
		if(value == color)
			return;
		for(int i=0; i<lights.Count; i++)
		{
			lights[i].color = value;
		}
	}
}
