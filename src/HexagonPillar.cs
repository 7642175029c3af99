/*
 * Places pooled pillars on free grid cells that sit on walkable NPC navmesh, and frees the cell
 * when a pillar deactivates. OpenPillar maps a position to its cell and snaps to that cell's world
 * position. It accepts the cell only if navmesh lies within 0.1 units, then takes a pooled pillar,
 * links pillar and cell both ways and opens the pillar. OpenSegment repeats this for each cell
 * along a line. The navmesh area mask is built lazily once and shared by all pillars.
 */
using UnityEngine;

public class HexagonPillar : PillarGPE
{
    public NORRELIACell _cell;

    /// <summary>
    /// -2 marks the mask as not yet computed.
    /// </summary>
    static int validNavMesh = -2;
    static int ValidNavMesh
    {
        get
        {
            if (validNavMesh == -2)
            {
                validNavMesh = 0;
                foreach (var id in NORRELIAStrings.defaultWalkableNPCNavMeshLayers)
                {
                    // Each named area sets its own bit; for example, area 3 contributes 1 << 3 =
                    // 8. The & 31 keeps the shift inside an int.
                    validNavMesh |= (1 << (NavMesh.GetAreaFromName(id) & 31));
                }
            }
            return validNavMesh;
        }
    }

    public override void Desactivate()
    {
        base.Desactivate();
        // Releases the cell so a later OpenPillar can place another pillar there.
        _cell.FreeCell();
    }

    public static bool OpenPillar(GameObject prefab, Vector3 position, bool hexSnap = true)
    {
        var cell = UnitySingleton<GridManager>.Instance.Grid.PositionToCell(position);
        if (cell != null && cell.IsFree())
        {
            var cellWorldPos = UnitySingleton<GridManager>.Instance.Grid.GridToWorldPosition(cell.Position);
            NavMeshHit nav = new NavMeshHit();
            bool validNavMeshPosition = NavMesh.SamplePosition(cellWorldPos, out nav, 1.0f, ValidNavMesh);
            // The search radius is 1 unit, but the nearest navmesh point must be under 0.1 units
            // away, so cells that are merely near the navmesh are rejected.
            if (validNavMeshPosition && (nav.distance < 0.1f))
            {
                var pillar = UnitySingleton<PoolManager>.Instance.GetNewGameObject<HexagonPillar>(prefab);
                pillar.transform.position = cellWorldPos;
                pillar._cell = cell;
                cell.AddGameObject(pillar.gameObject);
                pillar.Open();
                return true;
            }
        }
        return false;
    }

    public static bool OpenSegment(GameObject prefab, Vector3 start, Vector3 end, bool stopOnCollision = false)
    {
        var cells = UnitySingleton<GridManager>.Instance.Grid.CellOnSegment(start, end);
        foreach (var cell in cells)
        {
            if (!OpenPillar(prefab, UnitySingleton<GridManager>.Instance.Grid.GridToWorldPosition(cell.Position), true))
            {
                // A failure on the first cell never stops the line. A later failure stops it only
                // with stopOnCollision set, and pillars already placed stay open. Without that
                // flag the method returns true even if some cells failed.
                if (cell != cells[0] && stopOnCollision)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
