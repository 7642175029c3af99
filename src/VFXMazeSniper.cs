/*
 * Gives one entry point to three child effects: a target marker, an aiming laser and a shot trail.
 * Awake finds them and detaches them from this object, so they live in world space. Each public
 * method forwards to one of them, and SetTargetPhase also recolors the laser from the target's
 * gradient.
 */
using UnityEngine;

public class VFXMazeSniper : MonoBehaviour {

	private VFXMazeSniperTarget sniperTarget;
	private VFXMazeSniperLaser sniperLaser;
	private VFXMazeSniperShot sniperShot;

	void Awake(){
		sniperTarget	= GetComponentInChildren<VFXMazeSniperTarget>	();
		sniperLaser		= GetComponentInChildren<VFXMazeSniperLaser>	();
		sniperShot 		= GetComponentInChildren<VFXMazeSniperShot>		();

		// Once detached, moving this object does not move the effects; their positions come only
		// from the Set calls.
		sniperTarget.transform.parent 	= null;
		sniperLaser.transform.parent 	= null;
		sniperShot.transform.parent 	= null;
	}

	public void SetTargetPhase(float phase){
		sniperTarget.SetPhase(phase);
		// Keeps the laser's color matched to the marker's color at the same phase.
		SetLaserColor(sniperTarget.colorOverPhase.Evaluate(phase));
	}

	// in units (diameters)
	public void SetTargetRadius(float radius){
		sniperTarget.SetRadius(radius);
		// Also overrides the marker's phase from the radius: 1.75 or more gives 0, 0.5 or less
		// gives 1, and 1.125 gives 0.5. The laser color is left unchanged.
		sniperTarget.SetPhase( Mathf.InverseLerp( 1.75f, 0.5f, radius ));
	}

	public void SetTargetPosition(Vector3 pos){
		sniperTarget.SetPosition(pos);
	}

	public void SetLaserOpacity(float opacity){
		sniperLaser.SetOpacity(opacity);
	}

	public void SetLaserColor(Color color){
		sniperLaser.SetColor(color);
	}

	public void SetLaserWidth(float width){
		sniperLaser.SetWidth(width);
	}

	public void SetLaserPoints(Vector3 startPoint, Vector3 endPoint){
		sniperLaser.SetPoints(startPoint, endPoint);
	}

	public bool IsLaserEnabled(){
		// Treats the laser as on only when it has both a positive width and visible alpha.
		return (sniperLaser.width > 0f && sniperLaser.color.a > 0f);
	}

	public void SetShotOpacity(float opacity){
		sniperShot.SetOpacity(opacity);
	}

	public void SetShotWidth(float width){
		sniperShot.SetWidth(width);
	}

	public void SetShotPoints(Vector3 headPos, Vector3 endPos){
		sniperShot.SetPoints(headPos, endPos);
	}


}
