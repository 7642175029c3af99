/*
 * On play, swaps chosen material slots of a renderer for new materials. MaterialIndexes and
 * NewMaterials are parallel arrays: the n-th index names the slot that receives the n-th material.
 * OnEnable checks that the renderer is set and that the two array lengths match, and disables the
 * component otherwise.
 */
using UnityEngine;

namespace Altatia.VFX
{
    public class VFXElement_SwitchMaterial : MonoBehaviour
    {
        [Header("REFS")]
        public Renderer ObjectRenderer;

        public int[] MaterialIndexes;
        public bool UseSharedMaterial;
        public Material[] NewMaterials;

        void OnEnable()
        {
            if (ObjectRenderer == null)
            {
                Debug.LogWarning("VFXElement_SwitchMaterial: no Renderer found to fade! Disabling component.");
                this.enabled = false;
            }
            if (MaterialIndexes.Length != NewMaterials.Length)
            {
                Debug.LogWarning("VFXElement_SwitchMaterial: MaterialIndexes[] and NewMaterials[] length mismatch! Disabling component.");
                this.enabled = false;
            }
        }

        void VFXElement_Play()
        {
            ReplaceMaterials();
        }

        void ReplaceMaterials()
        {
            // Starts from a copy of the current shared materials, so slots that are not listed
            // keep what they already have.
            Material[] newMaterials = new Material[ObjectRenderer.sharedMaterials.Length];

            for (int i = 0; i < newMaterials.Length; i++)
            {
                newMaterials[i] = ObjectRenderer.sharedMaterials[i];
            }

            // loopCnt advances for every index, including ignored ones, so each index stays paired
            // with the material at the same position: indexes {2, 9} on a three-slot renderer set
            // slot 2 from NewMaterials[0] and drop NewMaterials[1].
            int loopCnt = 0;
            foreach (int idx in MaterialIndexes)
            {
                if (idx >= newMaterials.Length || idx < 0)
                {
                    Debug.LogWarning("VFXElement_SwitchMaterial: material index '" + idx + "' is outside range for Renderer '" + ObjectRenderer.name + "'\nIgnoring index.");
                }
                else
                {
                    newMaterials[idx] = NewMaterials[loopCnt];
                }

                loopCnt++;
            }

            if (UseSharedMaterial)
            {
                ObjectRenderer.sharedMaterials = newMaterials;
            }
            else
            {
                ObjectRenderer.materials = newMaterials;
            }
        }
    }
}
