/*
 * Sets the main camera as this canvas's world camera when the object starts.
 */
using UnityEngine;

public class SetCanvasRenderCamera : MonoBehaviour
{

    void Start()
    {
        GetComponent<Canvas>().worldCamera = Camera.main;
    }
}
