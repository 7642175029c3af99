/*
 * Pushes the inspector values into the VFXMazeSniper on the same object every frame, so the
 * target, laser and shot can be adjusted while playing. The laser always starts at this object's
 * position.
 */
using UnityEngine;

[RequireComponent(typeof(VFXMazeSniper))]
public class VFXMazeSniperTester : MonoBehaviour {
	private VFXMazeSniper mazeSniper;

	[Range(0f, 1f)]
	public float sniperTargetPhase = 0f;
	public Vector3 sniperTargetPos;
	public float sniperTargetRadius = 0.5f;

	[Range(0f, 1f)]
	public float sniperLaserOpacity = 0.0f;
	public Vector3 sniperLaserHitPos;
	public float sniperLaserWidth = 0.5f;

	[Range(0f, 1f)]
	public float sniperShotOpacity = 0.0f;
	public Vector3 sniperShotHeadPos;
	public Vector3 sniperShotEndPos;
	public float sniperShotWidth = 0.5f;

	void Awake(){
		mazeSniper = gameObject.GetComponent<VFXMazeSniper>();
	}

	void Update () {
		mazeSniper.SetTargetPhase(sniperTargetPhase);
		// SetTargetRadius also sets the marker's phase from the radius, so the radius decides the
		// marker's look. The laser keeps the color taken from sniperTargetPhase.
		mazeSniper.SetTargetRadius(sniperTargetRadius);
		mazeSniper.SetTargetPosition(sniperTargetPos);
		
		mazeSniper.SetLaserOpacity(sniperLaserOpacity);
		mazeSniper.SetLaserWidth(sniperLaserWidth);
		mazeSniper.SetLaserPoints(transform.position, sniperLaserHitPos);
		
		mazeSniper.SetShotOpacity(sniperShotOpacity);
		mazeSniper.SetShotWidth(sniperShotWidth);
		// Sent every frame, so the effects follow edits to these fields immediately.
		mazeSniper.SetShotPoints(sniperShotHeadPos, sniperShotEndPos);
	}
}
