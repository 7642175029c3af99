/*
 * Draws a shot as a two-point line from the head to the tail, with a particle system at the head
 * turned to face the tail. There are two ways to set the points: an explicit tail point, or a
 * direction and a length. Whenever the opacity alpha is 0 or less, the line and the particle
 * object are deactivated.
 */
using UnityEngine;

public class VFXMazeSniperShot : MonoBehaviour {
	public LineRenderer lineRenderer;
	public ParticleSystem ps;

	public Color color = Color.red;
	public float width = 0.25f;
	
	void Awake(){
		lineRenderer.SetVertexCount(2);
		SetOpacity(0f);
		ApplyColor();
		SetWidth(width);
	}
	
	public void SetPoints(Vector3 headTrailPoint, Vector3 endTrailPoint){
		transform.position = headTrailPoint;
		
		lineRenderer.SetPosition(0, headTrailPoint);
		lineRenderer.SetPosition(1, endTrailPoint);
		
		// This points from the head toward the tail; when the two points are equal it is zero, and
		// the rotation is left as it was.
		Vector3 dir = -(headTrailPoint - endTrailPoint).normalized;
		
		if (dir == Vector3.zero) {
			return;
		}
		
		ps.transform.forward = dir;
	}

	/// <summary>
	/// For a head of (0,0,10), a forward of (0,0,1) and a length of 3, the tail lands at (0,0,7).
	/// Forward is not normalized, so its magnitude also scales the length.
	/// </summary>
	public void SetPoints(Vector3 headTrailPoint, Vector3 forward, float length){
		transform.position = headTrailPoint;
		
		lineRenderer.SetPosition(0, headTrailPoint);
		lineRenderer.SetPosition(1, headTrailPoint - (forward * length));
		
		if (forward == Vector3.zero) {
			return;
		}
		
		ps.transform.forward = -forward;
	}

	public void SetOpacity(float opacity = 0f){
		// Unlike the laser, no opacity is kept apart from the color; the alpha is the only place
		// it lives.
		color = new Color(color.r, color.g, color.b, Mathf.Clamp01(opacity));
		ApplyColor();
	}
	
	public void SetWidth(float _width){
		width = _width;
		lineRenderer.SetWidth(width, width);
		// The particle start size follows the line width.
		ps.startSize = width;
	}
	
	
	public void ApplyColor(){
		if (color.a <= 0f){
			EnableRenderers(false);
			return;
		} else{
			EnableRenderers(true);
			
		}
		lineRenderer.SetColors(color, color);
		ps.startColor = color;
	}

	private void EnableRenderers(bool bActive){
		if (bActive == false){
			if (lineRenderer.gameObject.activeSelf){
				lineRenderer.gameObject.SetActive(false);
			}
			if (ps.gameObject.activeSelf){
				ps.gameObject.SetActive(false);
			}
		} else {
			if (!lineRenderer.gameObject.activeSelf){
				lineRenderer.gameObject.SetActive(true);
			}
			if (!ps.gameObject.activeSelf){
				ps.gameObject.SetActive(true);
			}
		}
	}
}
