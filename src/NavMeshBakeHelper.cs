/*
 * Toggles this object's Renderer around a navmesh bake, or the whole GameObject when useRenderer
 * is off or there is no Renderer. Before the bake it is set to toEnable, and after the bake to the
 * opposite.
 */
using UnityEngine;

public class NavMeshBakeHelper : MonoBehaviour {
    [Tooltip("when true, only the meshRenderer will be enable/disable during the baking (the whole game object instead)")]
    public bool useRenderer;
    [Tooltip("if true, the Renderer component or Game Object will be enabled during the baking (disable instead)")]
    public bool toEnable;

    public void OnPreNavMeshBaking() {
        if (useRenderer && GetComponent<Renderer>() != null) {
            GetComponent<Renderer>().enabled = toEnable;
        }
        else {
            gameObject.SetActive(toEnable);
        }
    }

    public void OnPostNavMeshBaking() {
        if (useRenderer && GetComponent<Renderer>() != null) {
            GetComponent<Renderer>().enabled = !toEnable;
        }
        else {
            gameObject.SetActive(!toEnable);
        }
    }
}
