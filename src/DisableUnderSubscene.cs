/*
 * Deactivates its own GameObject on Awake whenever it or any parent carries a SubScene component.
 */
using UnityEngine;
using CodingJar.AdditiveScenes;

public class DisableUnderSubscene : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        SubScene parentSubScene = GetComponentInParent<SubScene>() as SubScene;
        if (parentSubScene != null)
        {
            gameObject.SetActive(false);
        }
    }
}
