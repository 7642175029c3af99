using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid of cells laid on a transform; subclasses give the cell layout.
/// </summary>
[Serializable]
public abstract class Grid<T> where T : Cell
{
    /// <summary>Distance between the points sampled along a segment, in local units.</summary>
    const float segmentSampleStep = 0.25f;

    [SerializeField]
    protected int _width;
    [SerializeField]
    protected int _height;
    protected T[] _data;
    protected Transform _transform;

    public void Init(int width, int height, Transform transform)
    {
        _width = width;
        _height = height;
        _transform = transform;
        InitData();
    }

    protected abstract void InitData();

    public abstract T this[int i, int j] { get; set; }

    public T this[CellPosition position]
    {
        get { return this[position._x, position._y]; }
    }

    public abstract CellPosition WorldToGridPosition(Vector3 position);
    public abstract Vector3 GridToWorldPosition(CellPosition position);
    public abstract int Distance(T a, T b);
    public abstract CellPosition LerpCell(CellPosition a, CellPosition b, float t);

    /// <summary>The cell under a world position, null outside the grid.</summary>
    public T PositionToCell(Vector3 position)
    {
        return this[WorldToGridPosition(position)];
    }

    /// <summary>The cells the segment crosses, from start to end, each once.</summary>
    public T[] CellOnSegment(Vector3 start, Vector3 end)
    {
        List<T> cells = new List<T>();
        Vector3 localStart = _transform.InverseTransformPoint(start);
        int steps = Mathf.CeilToInt((_transform.InverseTransformPoint(end) - localStart).magnitude / segmentSampleStep);
        for (int i = 0; i <= steps; i++)
        {
            T cell = PositionToCell(Vector3.Lerp(start, end, steps == 0 ? 0 : (float)i / steps));
            if (cell != null && !cells.Contains(cell))
                cells.Add(cell);
        }
        return cells.ToArray();
    }
}
