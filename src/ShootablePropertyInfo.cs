/*
 * Property asset that can list further shootables, so properties and shootables nest recursively.
 */
using UnityEngine;

public class ShootablePropertyInfo : ScriptableObject
{

    public SPEType type;

    public ShootableInfo[] shootables;
}
