/*
 * Pressing A opens the test pillar prefab on every grid cell the segment from _start to _end
 * crosses, converting each cell's grid position back to world space.
 */
using UnityEngine;

public class TestPillar : MonoBehaviour 
{
	public GameObject testPillarPrefab;
	public Transform _start, _end;

	void Start () 
	{
	
	}
	
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.A))
		{
			NORRELIACell[] c = UnitySingleton<GridManager>.Instance.Grid.CellOnSegment(_start.position, _end.position);
			foreach (var cell in c)
			{
			HexagonPillar.OpenPillar(testPillarPrefab, UnitySingleton<GridManager>.Instance.Grid.GridToWorldPosition(cell.Position), true);
			}
		}
	}
}
