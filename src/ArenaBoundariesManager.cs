/*
 * Singleton registry of InvisibleWall objects that switches all of them on or off together.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaBoundariesManager : UnitySingleton<ArenaBoundariesManager>
{
    public bool Enabled = true;

    List<InvisibleWall> _walls = new List<InvisibleWall>(); 

    public void Register(InvisibleWall invisibleWall)
    {
        _walls.Add(invisibleWall);
        // A wall that registers later takes the current Enabled state at once, so it matches walls
        // that were toggled earlier.
        invisibleWall.gameObject.SetActive(Enabled);
    }

    public void Unregister(InvisibleWall invisibleWall)
    {
        _walls.Remove(invisibleWall);
    }

    public void ToggleBoundaries()
    {
        Enabled = !Enabled;

        foreach (InvisibleWall wall in _walls)
        {
            wall.gameObject.SetActive(Enabled);
        }
    }
}
