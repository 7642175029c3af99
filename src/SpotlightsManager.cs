/*
 * Reports whether a GameObject is lit by any registered spotlight, and remembers for each object
 * the spotlight that last lit it so later checks try that one first; Init creates both
 * collections, so it must run first.
 */
using System.Collections.Generic;
using UnityEngine;


public class SpotlightsManager : UnitySingleton<SpotlightsManager>
{
    List<Spotlight> spotlights;
	Dictionary<GameObject, Spotlight> lightedObjects;

	public override void Init()
	{
		base.Init();
		spotlights = new List<Spotlight>();
		lightedObjects = new Dictionary<GameObject, Spotlight>();
	}

	public void RegisterSpotlight(Spotlight s)
	{
		spotlights.Add(s);
	}

	public bool HasSpotlights()
	{
		return spotlights != null && spotlights.Count > 0;
	}

	public bool IsLighted(GameObject go)
	{
		// If the remembered spotlight still lights the object, return true without a scan.
		if (!lightedObjects.ContainsKey(go) || lightedObjects[go] == null || !(lightedObjects[go].IsLightning(go)))
		{
			// Storing null first means a failed scan leaves the object with no spotlight
			// remembered.
			lightedObjects[go] = null;
			foreach (Spotlight s in spotlights)
			{
				if (s.IsLightning(go))
				{
					if (!lightedObjects.ContainsKey(go))
						lightedObjects.Add(go, s);
					else
						lightedObjects[go] = s;
					break;
				}
			}
			if (lightedObjects.ContainsKey(go) && lightedObjects[go] != null)
			{
				return true;
			}
		}
		else
		{
			return true;
		}
		return false;
	}

}
