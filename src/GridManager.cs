/// <summary>
/// The arena's hexagon grid, laid on this object's transform.
/// </summary>
public class GridManager : UnitySingleton<GridManager>
{
    public int width = 40;
    public int height = 40;

    public HexaGrid<NORRELIACell> Grid { get; private set; }

    public override void Init()
    {
        Grid = new HexaGrid<NORRELIACell>();
        Grid.Init(width, height, transform);
        base.Init();
    }
}
