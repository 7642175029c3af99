/*
 * Keeps a VFXTimeline matte in front of the camera at a fixed distance, scaled to the camera's
 * view. On enable, it picks a camera and reparents the matte under a generated plane whose
 * renderer and collider are off, so the plane serves only as a transform. In each LateUpdate while
 * the matte plays, the plane copies the camera rotation, moves distanceFromCam along the camera's
 * forward axis and rescales.
 */
using UnityEngine;

public class CutsceneMattePainting : MonoBehaviour {

    public Camera cam;
    public float distanceFromCam = 500f;
    public float height = 1080f;
    public float extraScale;

    private GameObject matteRoot;
    public VFXTimeline matte;

    void OnEnable()
    {
        GetCurrentCam();
        if (cam == null)
            return;

        CreateMattePlane();
    }

    void GetCurrentCam()
    {
        // Falls back to the main camera when none is assigned or the assigned one is inactive.
        if (cam == null || !cam.gameObject.activeSelf)
        {
            cam = Camera.main;
        }
    }

    void LateUpdate()
    {
        if (cam == null)
            return;

        if (!matte.isPlaying)
            return;

        GetCurrentCam();
        UpdateMattePlane();
    }

    void CreateMattePlane()
    {
        // Re-enabling the component reuses the existing plane instead of creating another.
        if (matteRoot != null)
            return;

        matteRoot = GameObject.CreatePrimitive(PrimitiveType.Plane);
        matteRoot.name = "MattePlane_" + matte.gameObject.name;
        matteRoot.transform.parent = this.transform;
        matteRoot.GetComponent<Renderer>().enabled = false;
        matteRoot.GetComponent<Collider>().enabled = false;

        // The matte is zeroed under the plane so that only the plane's transform positions and
        // sizes it.
        matte.transform.parent = matteRoot.transform;
        matte.transform.localEulerAngles = Vector3.zero;
        matte.transform.localPosition = Vector3.zero;
        matte.transform.localScale = Vector3.one;
    }

    void UpdateMattePlane()
    {
        Vector3 p0 = cam.ViewportToWorldPoint(new Vector3(1.0f, 0.0f, distanceFromCam));
        Vector3 p1 = cam.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, distanceFromCam));

        matteRoot.transform.eulerAngles = cam.transform.eulerAngles;
        matteRoot.transform.position = cam.transform.position + cam.transform.forward * distanceFromCam;

        // The world length of the view's right edge at that distance, divided by height. 540 units
        // with height 1080 gives 0.5; extraScale is then added on x and y.
        float scale = Vector3.Distance(p0, p1) * (1.0f / height);
        matteRoot.transform.localScale = new Vector3(scale + extraScale, scale + extraScale, 1.0f);
    }

    void OnDrawGizmos() {
        // Draws the two edge points used for scaling, in play mode only.
        if (cam == null || !Application.isPlaying)
            return;

        Vector3 p0 = cam.ViewportToWorldPoint(new Vector3(1.0f, 0.0f, distanceFromCam));
        Vector3 p1 = cam.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, distanceFromCam));
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(p0, 5f);
        Gizmos.DrawSphere(p1, 5f);
    }
}
