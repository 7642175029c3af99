/*
 * Runs in edit mode, but its Start and Update do nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HeadLookControllerDirectionsGiver : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
