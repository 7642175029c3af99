/*
 * Caches scene objects by name. Each waypoint is looked up once with GameObject.Find when
 * registered, and later fetched from a dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaypointsManager : UnitySingleton<WaypointsManager> 
{
    Dictionary<string, GameObject> waypoints;

    public override void Init()
    {
        base.Init();
        waypoints = new Dictionary<string, GameObject>();
    }

	public static bool AddWaypointToCollection(string waypointName, string owner)
	{
		if (Application.isPlaying && !string.IsNullOrEmpty(waypointName))
		{
			if (!WaypointsManager.Instance.waypoints.ContainsKey(waypointName))
			{
				GameObject go = GameObject.Find(waypointName);
				// The entry is stored even when no object was found, so a later registration of
				// that name returns false and GetWaypoint returns null without a warning.
				WaypointsManager.Instance.waypoints.Add(waypointName, go);
				if (go != null)
					return true;
				else
					Debug.LogError("Warning: waypoint " + waypointName + " (used by " + owner + ") couldn't be found in scene.");
			}
		}
		return false;
	}

    public GameObject GetWaypoint(string waypointName)
    {
        if (!string.IsNullOrEmpty(waypointName))
        {
            // Only registered names resolve; nothing is searched in the scene here.
            if (waypoints.ContainsKey(waypointName))
                return waypoints[waypointName];
            else
                Debug.LogWarning("Waypoint " + waypointName + " couldn't be found in WaypointsManager.");
        }
        return null;
    }
}
