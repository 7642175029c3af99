/// <summary>
/// A grid cell, made by the grid with its coordinates.
/// </summary>
public class Cell
{
    public CellPosition Position { get; private set; }

    public Cell(int x, int y)
    {
        Position = new CellPosition(x, y);
    }
}
