/*
 * Draws an aiming laser as a four-point line, with renderers marking its start and end. The alpha
 * always comes from the stored opacity rather than from any color passed in. Whenever that alpha
 * is 0 or less, ApplyColor deactivates the line and both markers instead of drawing them.
 */
using UnityEngine;

public class VFXMazeSniperLaser : MonoBehaviour {

	private float opacity;

	public LineRenderer lineRenderer;
	public Renderer startPointRenderer;
	public Renderer endPointRenderer;

	public Color color = Color.red;
	public float  width = 0.25f;

	void Awake(){
		lineRenderer.SetVertexCount(4);
		SetOpacity(0f);
		ApplyColor();
		SetWidth(width);
	}

	public void SetPoints(Vector3 startPoint, Vector3 endPoint){
		startPointRenderer.transform.position = startPoint;
		endPointRenderer.transform.position = endPoint;
		// From (0,0,0) to (0,0,10), the points are 0, 0.5, 9.5 and 10. When the two ends coincide,
		// the direction normalizes to zero and all four points collapse onto them.
		Vector3 dir = (endPoint - startPoint).normalized * 0.5f;
		
		lineRenderer.SetPosition(0, startPoint);
		lineRenderer.SetPosition(1, startPoint + dir);
		
		lineRenderer.SetPosition(2, endPoint 	- dir);
		lineRenderer.SetPosition(3, endPoint);
	}

	public void SetOpacity(float _opacity = 0f){
		opacity = _opacity;
		// Opacity is stored unclamped but clamped into the alpha, so 1.5 gives an alpha of 1.
		color = new Color(color.r, color.g, color.b, Mathf.Clamp01(opacity));
		ApplyColor();
	}

	public void SetColor(Color _color){
		// Keeps the current opacity as alpha; the alpha of _color is discarded.
		color = new Color(_color.r, _color.g, _color.b, Mathf.Clamp01(opacity));
		ApplyColor();
	}

	public void SetWidth(float _width){
		width = _width;

		lineRenderer.SetWidth(width, width);
		// Both end markers scale with the line width.
		startPointRenderer.transform.localScale = Vector3.one * width;
		endPointRenderer.transform.localScale = Vector3.one * width;
	}

	public void ApplyColor(){
		// Deactivates instead of drawing, so an invisible laser costs no rendering.
		if (color.a <= 0f){
			EnableRenderers(false);
			return;
		} else{
			EnableRenderers(true);
		}

		lineRenderer.SetColors(color, color);
		startPointRenderer.material.color = color;
		endPointRenderer.material.color = color;
	}

	/// <summary>
	/// Checks activeSelf first, so SetActive is only called when the state actually changes.
	/// </summary>
	private void EnableRenderers(bool bActive){
		if (bActive == false){
			if (lineRenderer.gameObject.activeSelf){
				lineRenderer.gameObject.SetActive(false);
			}
			if (startPointRenderer.gameObject.activeSelf){
				startPointRenderer.gameObject.SetActive(false);
			}
			if (endPointRenderer.gameObject.activeSelf){
				endPointRenderer.gameObject.SetActive(false);
			}
		} else {
			if (!lineRenderer.gameObject.activeSelf){
				lineRenderer.gameObject.SetActive(true);
			}
			if (!startPointRenderer.gameObject.activeSelf){
				startPointRenderer.gameObject.SetActive(true);
			}
			if (!endPointRenderer.gameObject.activeSelf){
				endPointRenderer.gameObject.SetActive(true);
			}
		}
	}
	
}
