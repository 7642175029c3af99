/*
 * On play, sets the referenced GameObject active or inactive to match toggleState.
 */
using UnityEngine;


namespace Altatia.VFX
{
    public class VFXElement_ToggleGameObject : MonoBehaviour
    {
        [Header("REFS")]
        public GameObject go;

        public bool toggleState;

        void VFXElement_Play()
        {
            go.SetActive(toggleState);
        }
    }
}
