using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An arena grid cell, free until an object (a pillar) is put on it.
/// </summary>
public class NORRELIACell : Cell
{
    readonly List<GameObject> gameObjects = new List<GameObject>();

    public NORRELIACell(int x, int y) : base(x, y) { }

    public bool IsFree()
    {
        return gameObjects.Count == 0;
    }

    public void AddGameObject(GameObject go)
    {
        gameObjects.Add(go);
    }

    public void FreeCell()
    {
        gameObjects.Clear();
    }
}
