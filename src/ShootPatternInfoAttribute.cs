/*
 * Marks a ShootPatternInfo field for a popup listing collection's keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootPatternInfoAttribute : PropertyAttribute
{
	public string[] displayOptions;
	public Dictionary<string, ShootPatternInfo> collection;
}
