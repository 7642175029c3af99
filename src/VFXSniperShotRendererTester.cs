/*
 * On each left click, raycasts from the main camera through the cursor up to 1000 units and, on a
 * hit, fires a sniper shot from this object to the hit point.
 */
using UnityEngine;

public class VFXSniperShotRendererTester : MonoBehaviour {

    private VFXSniperShotRenderer sRenderer;

    private void Start ()
    {
        sRenderer = GetComponent<VFXSniperShotRenderer>();
    }

    private void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray r = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
            RaycastHit hit;
            Physics.Raycast(r, out hit, 1000f);
            if (hit.collider)
            {
                sRenderer.Trigger(transform.position, hit.point);
            }
        }
    }
}
