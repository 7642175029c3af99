/*
 * Follows the arena boss pawn, keeping the offset this object had from it at Start.
 */
using UnityEngine;

public class DebugBossOnlyCamera : MonoBehaviour
{
	public Vector3 offset;

	void Start () 
	{
		offset = transform.position - UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).transform.position + offset;
	}
}
