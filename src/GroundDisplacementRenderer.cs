/*
 * Fits an orthographic top-down camera over a reference plane and passes that area's centre and
 * half-size to a tessellated material. Init runs at Start and, outside play mode, on every Update,
 * so edits in the editor apply immediately.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class GroundDisplacementRenderer : MonoBehaviour
{

    private Camera cam;
    public Transform planeReference;
    public Renderer tesselatedRenderer;
    // Use this for initialization
    void Start()
    {
        cam = GetComponent<Camera>();
        Init();
    }

    void Update()
    {
        if (Application.isPlaying)
            return;

        Init();
    }

    void Init()
    {
        if (cam == null || planeReference == null)
            return;

        cam.ResetAspect();

        // The average world scale times 10 (the size of Unity's built-in plane mesh), halved,
        // gives the half-extent. For example, scale 4 on every axis gives orthographicSize 20, a
        // 40-unit square.
        cam.orthographicSize = (planeReference.lossyScale.x + planeReference.lossyScale.y + planeReference.lossyScale.z) / 3f * 10f * .5f;
        // A negative near plane captures geometry up to orthographicSize both above and below the
        // plane's position.
        cam.nearClipPlane = -cam.orthographicSize;
        cam.farClipPlane = cam.orthographicSize;
        cam.transform.position = planeReference.position;
        // Looks straight down, with world forward as the image's up direction.
        cam.transform.rotation = Quaternion.LookRotation(Vector3.down, Vector3.forward);

        if (tesselatedRenderer == null)
            return;

        // The camera is on this GameObject, so transform.position is the plane position set above.
        tesselatedRenderer.sharedMaterial.SetVector("_TessWorldCenter", transform.position);
        tesselatedRenderer.sharedMaterial.SetFloat("_WorldSize", cam.orthographicSize);
    }


    void OnDrawGizmosSelected()
    {
        if (cam == null || planeReference == null)
            return;

        Gizmos.DrawWireCube(cam.transform.position, new Vector3(cam.orthographicSize * 2f, 0f , cam.orthographicSize*2.0f));

    }
}
