/*
 * Each LateUpdate turns one chosen local axis of this object toward the main camera, or away from
 * it when inverted. LateUpdate runs after every Update, so the facing uses the camera and object
 * positions that were final for this frame.
 */
using UnityEngine;

public class FacingCameraSprite : MonoBehaviour
{
    public enum Axis { Forward, Right, Up }
    private Camera cam;
    private Vector3 facingDir;
    
    public Axis facingAxis;
    public bool invertAxis = false;

    private void OnEnable()
    {
        GetCamera();
    }

    void GetCamera()
    {
        cam = Camera.main;
    }

    void LateUpdate()
    {
        if (cam == null)
            GetCamera();

        // Inverting swaps the subtraction, so the axis points from the camera through the object
        // rather than back at the camera.
        if (invertAxis)
            facingDir = (transform.position - cam.transform.position).normalized;
        else
            facingDir = (cam.transform.position - transform.position).normalized;


        switch (facingAxis)
        {
            case Axis.Forward:
                transform.forward = facingDir;
                break;
            
            case Axis.Right:
                transform.right = facingDir;
                break;
            
            case Axis.Up:
                transform.up = facingDir;
                break;
        }
    }
}
