using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PawnStatesAndShotsTests : World
    {
        [Fact]
        public void PillarSegmentCrossesNeighbouringCellsFromStartToEnd()
        {
            var grid = new HexaGrid<NORRELIACell>();
            grid.Init(10, 10, new GameObject("Grid").transform);
            Vector3 start = grid.GridToWorldPosition(new CellPosition(0, 1));
            Vector3 end = grid.GridToWorldPosition(new CellPosition(4, 5));

            NORRELIACell[] cells = grid.CellOnSegment(start, end);

            Assert.Same(grid.PositionToCell(start), cells[0]);
            Assert.Same(grid.PositionToCell(end), cells[cells.Length - 1]);
            for (int i = 1; i < cells.Length; i++)
                Assert.Equal(1, grid.Distance(cells[i - 1], cells[i]));
            Assert.Null(grid.PositionToCell(new Vector3(-50, 0, -50)));
        }

        [Fact]
        public void SplineClosestTimeFindsThePointOnTheCurve()
        {
            var spline = new GameObject("Path").AddComponent<BezierSpline>();
            spline.transform.position = new Vector3(10, 0, 0);
            spline.points = new[] { Vector3.zero, new Vector3(0, 0, 5), new Vector3(5, 0, 10), new Vector3(10, 0, 10), new Vector3(15, 0, 10), new Vector3(20, 0, 5), new Vector3(20, 0, 0) };

            Assert.Equal(new Vector3(20, 0, 10), spline.GetPoint(0.5f));
            Assert.Equal(0.7f, spline.ClosestTimeOnBezier(spline.GetPoint(0.7f) + Vector3.up), 2);
            Assert.Equal(1f, spline.ClosestTimeOnBezier(new Vector3(40, 0, -20)), 3);
        }
    }
}
