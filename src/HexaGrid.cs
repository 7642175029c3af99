/*
 * Hexagonal grid on Grid<T> in axial coordinates. Cells live in a flat array whose columns are
 * shifted so that each row's valid x range, which slides left by one every two rows, maps to
 * non-negative indices. InitData sizes that array and creates cells through a (x, y) constructor
 * only inside each row's range, leaving other slots null. The indexer applies the same range test
 * and shift. World and grid positions convert through the grid transform with a pointy-top layout
 * of unit size, and fractional positions snap to cells by cube rounding, which LerpCell also uses.
 */
using UnityEngine;
using System;
using System.Linq;

[Serializable]
public class HexaGrid<T> : Grid<T> where T : Cell
{
    /// <summary>
    /// Row stride of _data: _width plus the leftward shift of the last row. Example: width 5,
    /// height 4 gives 5 + floor(3/2) = 6.
    /// </summary>
    [SerializeField]
    private int length;

    //Define if hexa grid type is "FinnX" or "FinnY". Change parameters accordingly
    private static CellPosition[] directionsMatrice = new CellPosition[] { new CellPosition(1, -1), new CellPosition(1, 0), new CellPosition(0, 1), new CellPosition(-1, 1), new CellPosition(-1, 0), new CellPosition(0, -1) };

    protected override void InitData()
    {
        if (_width > 0 && _height > 0)
        {
            // Example with width 5 and height 4: length is 6 and the array holds 24 slots. Row y=3
            // keeps x from -1 to 3, stored at i = x + 1.
            length = (_width + (int)Mathf.Floor((_height - 1) / 2.0f));
            _data = new T[_height * (_width + (int)Mathf.Floor((_height - 1) / 2.0f))];
            for (int i = 0; i < length; i++)
            {
                for (int j = 0; j < _height; j++)
                {
                    int x = i - (int)Mathf.Floor((_height - 1) / 2.0f);
                    int y = j;

                    // Slots outside the row's range stay null, so each row holds exactly _width
                    // cells.
                    if (x >= -Mathf.Floor(y / 2.0f) && x <= _width - 1 + -Mathf.Floor(y / 2.0f))
                        _data[j * length + i] = (T)Activator.CreateInstance(typeof(T), x, y);
                }
            }

        }
    }

    public override T this[int i, int j]
    {
        get
        {
            // Positions outside the grid give null instead of throwing; the setter ignores them.
            return (i >= -Mathf.Floor(j / 2.0f) && i <= _width - 1 + -Mathf.Floor(j / 2.0f) && j >= 0 && j < _height) ? _data[j * length + i + (int)Mathf.Floor((_height - 1) / 2.0f)] : null;
        }
        set
        {
            if (i >= -Mathf.Floor(j / 2.0f) && i <= _width - 1 + -Mathf.Floor(j / 2.0f) && j >= 0 && j < _height)
                _data[j * length + i + (int)Mathf.Floor((_height - 1) / 2.0f)] = value;
        }
    }

    //Position of I and J from [offset system]
    public CellPosition OffsetToHex(int i, int j)
    {
        // Offset to axial: column i in row j shifts left by floor(j/2), so (3, 5) becomes (1, 5).
        return new CellPosition(i - (int)(Mathf.Floor(j / 2.0f)), j);
    }

    public override CellPosition WorldToGridPosition(Vector3 position)
    {
        //from transforms doc: returns the matrix of the transform.
        position = _transform.worldToLocalMatrix.MultiplyPoint(position);
        // Inverse of GridToWorldPosition in local space: q = x*sqrt(3)/3 - z/3 and r = 2z/3, then
        // rounded to the nearest cell.
        return HexRound(new Vector2(position.x * (Mathf.Sqrt(3f) / 3f) - position.z / 3f, position.z * 2f / 3f));
    }

    public override Vector3 GridToWorldPosition(CellPosition position)
    {
        //sqrt(3)*(pos.x+pos.y/2), 0,  1.5*pos.y
        return _transform.localToWorldMatrix.MultiplyPoint(new Vector3(Mathf.Sqrt(3f) * (position._x + position._y / 2f), 0, 1.5f * position._y));
    }

    //Return coordinates rounded into a cube of coordinates
    private static Vector3 CubeRound(Vector3 position)
    {
        int rx = (int)((Mathf.Round(position.x)));
        int ry = (int)((Mathf.Round(position.y)));
        int rz = (int)((Mathf.Round(position.z)));

        float xDiff = Mathf.Abs(rx - position.x);
        float yDiff = Mathf.Abs(ry - position.y);
        float zDiff = Mathf.Abs(rz - position.z);

        // Rounding each axis alone can break x + y + z = 0, so the axis that moved most is rebuilt
        // from the other two. Example: (0.6, -1.3, 0.7) rounds to (1, -1, 1), and x has the
        // largest change, so x becomes 0, giving (0, -1, 1).
        if (xDiff > yDiff && xDiff > zDiff)
        {
            rx = -ry - rz;
        }
        else if (yDiff > zDiff)
        {
            ry = -rx - rz;
        }
        else
        {
            rz = -rx - ry;
        }

        return new Vector3(rx, ry, rz);
    }

    private static CellPosition HexRound(Vector2 position)
    {
        return CubToHexCoordinate(CubeRound(HexToCubCoordinate(position)));
    }

    //Convert cube coordinates (used internally) to world coordinates (x, z) to check neighbours (this is axial coordinates)
    private static CellPosition CubToHexCoordinate(Vector3 position)
    {
        // Cube x and z become axial q and r; cube y is implied as -x - z.
        return new CellPosition((int)position.x, (int)position.z);
    }

    //Return position within a cube of coordinates (x,y,z) from world coordinates (x,z)
    private static Vector3 HexToCubCoordinate(Vector2 position)
    {
        // Cube y is derived so that x + y + z = 0.
        return new Vector3(position.x, -position.x - position.y, position.y);
    }

    public override int Distance(T a, T b)
    {
        Vector3 vec_a = HexToCubCoordinate(new Vector2((float)a.Position._x, (float)a.Position._y));
        Vector3 vec_b = HexToCubCoordinate(new Vector2((float)b.Position._x, (float)b.Position._y));
        // Hex distance is the largest of the three cube differences. Example: (0,0) to (2,-1)
        // compares cube (0,0,0) with (2,-1,-1), giving 2.
        return (int)(Mathf.Max(Mathf.Max((Mathf.Abs(vec_a.x - vec_b.x)), Mathf.Abs(vec_a.y - vec_b.y)), Mathf.Abs(vec_a.z - vec_b.z)));
    }

    public override CellPosition LerpCell(CellPosition a, CellPosition b, float t)
    {
        // Interpolating in cube space and rounding back makes t from 0 to 1 step through cells
        // along the straight line from a to b.
        return (CubToHexCoordinate(CubeRound(CubeLerpCell(HexToCubCoordinate(new Vector2(a._x, a._y)), HexToCubCoordinate(new Vector2(b._x, b._y)), t))));
    }

    private Vector3 CubeLerpCell(Vector3 a, Vector3 b, float t)
    {
        // lerp
        return Vector3.Lerp(a, b, t);
    }

    private T[] GetNeigbhours(CellPosition position)
    {
        T[] result = new T[6];

        // Slot i holds the neighbour in Direction i or stays null outside the grid; index advances
        // either way, so slots stay aligned with directions.
        int index = 0;
        for (int i = 0; i < 6; i++)
        {
            T nextPos = GetNeigbhours(position, (Direction)i);
            if (nextPos != null)
                result[index] = nextPos;
            index++;
        }
        return result;
    }

    private T GetNeigbhours(CellPosition position, Direction direction)
    {
        // The Direction value indexes directionsMatrice, so NE adds (1, -1) and O adds (-1, 0).
        return this[position + directionsMatrice[(int)direction]];
    }

    /// <summary>
    /// Order must match directionsMatrice, since each value is used as an index into it.
    /// </summary>
    public enum Direction
    {
        NE,
        E,
        SE,
        SO,
        O,
        NO
    }
}
