/*
 * Shows a LineRenderer beam whose second point is set each frame to (0, 0, distance), coloured
 * gotTargetColor while gotTarget is true and color otherwise. Start hides the line and disables
 * this component, so the beam shows only after other code enables it. OnEnable and OnDisable then
 * switch the LineRenderer on and off with it.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class LaserAim : MonoBehaviour 
{
    private LineRenderer lineRenderer;
    public Color color = Color.white, gotTargetColor = Color.yellow;

    public bool gotTarget { get; set; }
    public float distance { get; set; }
    
    void Start() 
    {   
        lineRenderer = gameObject.GetComponent<LineRenderer>();
        lineRenderer.enabled = false;
        enabled = false;
    }

    void OnEnable() 
    {
        // Before Start has run, lineRenderer is still null and this returns early; Start later
        // disables the component anyway.
        if(lineRenderer == null) return;
        
        lineRenderer.enabled = true;
        lineRenderer.SetPosition(1, new Vector3(0, 0, distance));
    }

    void LateUpdate () 
    {
        if(lineRenderer == null) return;

        lineRenderer.SetPosition(1, new Vector3(0, 0, distance));
        
        Color tmpColor = (gotTarget) ? gotTargetColor : color;
        lineRenderer.SetColors(tmpColor, tmpColor);
    }

    void OnDisable() 
    {
        if(lineRenderer == null) return;

        lineRenderer.enabled = false;
    }
}
