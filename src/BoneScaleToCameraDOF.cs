/*
 * Each late frame, turns on depth of field only while the focus bone's x scale exceeds 1.01. The x
 * scale is used as the aperture and the y scale as the focal sign. With no bone assigned, the DOF
 * component comes from a parent and the bone is looked up under the tagged IGS camera bone.
 */
using UnityEngine;

// allow to set DOF focus object & parameters
// using the animation of a bone on which the object is placed
public class BoneScaleToCameraDOF : MonoBehaviour
{
    public Transform focusBone;

    DepthOfFieldDuels dof { get; set; }

    void Awake()
    {
        if (focusBone)
        {
            dof = GetComponent<DepthOfFieldDuels>();
        }
        else
        {
            dof = GetComponentInParent<DepthOfFieldDuels>();
            if (dof)
            {
                GameObject go = Helper.GetGameObjectWithingGameStateWithTag(NORRELIAStrings.tagIGSCameraBone, Helper.GetGameState(gameObject));

                if (go)
                {
                    // Try to get bone with IGS tag, with same arenaIndex
                    focusBone = Helper.FindTransform(go.transform, NORRELIAStrings.boneFocus);
                }
            }
        }

        if (dof && focusBone)
        {
            dof.focalTransform = focusBone;
        }
    }

    void LateUpdate()
    {
        if (dof && focusBone)
        {
            // update DOF according to boss body bone
            if (focusBone.localScale.x > 1.01f)
            {
                dof.enabled = true;
                dof.aperture = focusBone.localScale.x;
                dof.focalSign = focusBone.localScale.y;
            }
            else
            {
                dof.enabled = false;
            }
        }
    }
}
