/*
 * Clears DontSaveInBuild from its GameObject on Awake, including in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DebugGameObject : MonoBehaviour
{
    private void Awake()
    {
        gameObject.hideFlags &= ~HideFlags.DontSaveInBuild;
    }
}
