/*
 * Holds a grid cell's integer x and y as a serializable value type that adds component by
 * component.
 */
using System;

/// <summary>
/// Coordinates of a grid cell.
/// </summary>
[Serializable]
public struct CellPosition
{
    public int _x;
    public int _y;

    public CellPosition(int x, int y)
    {
        _x = x;
        _y = y;
    }

    /// <summary>
    /// For example, (2, 3) + (1, -1) gives (3, 2).
    /// </summary>
    public static CellPosition operator +(CellPosition a, CellPosition b)
    {
        return new CellPosition(a._x + b._x, a._y + b._y);
    }
}
