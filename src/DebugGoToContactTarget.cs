/*
 * Places a marker on the local y = 0 plane and switches its scale and shared material colour
 * between a small cyan wandering look and a larger red locked look.
 */
using UnityEngine;

public class DebugGoToContactTarget : MonoBehaviour
{
    private Material mat;
    private Vector3 wanderingScale = new Vector3(0.2f, 0.1f, 0.2f);
    private Vector3 lockedScale = new Vector3(0.4f, 0.1f, 0.4f);

    private void Start()
    {
        mat = GetComponent<MeshRenderer>().sharedMaterial;
    }

    public void UpdatePosition(Vector3 newPosition, bool wandering = true)
    {
        Vector3 temp = newPosition;
        temp.y = 0;
        transform.localPosition =  temp;
        transform.localScale = wandering ? wanderingScale : lockedScale;

        if (mat != null)
        {
            mat.color = wandering ? Color.cyan : Color.red;
        }
    }
}
