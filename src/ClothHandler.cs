/*
 * Keeps a Cloth from reacting to sudden jumps of a reference transform, which is the catch-up bone
 * or else this object. When the reference moves farther than catchUpDistance or turns more than
 * catchUpAngle between two observed changes, the cloth's transform motion is cleared. The cloth is
 * also switched off and turned back on by the next Update. Public methods let other code force a
 * clear, clear motion every LateUpdate, or zero and restore the world-space scales.
 */
using UnityEngine;

public class ClothHandler : MonoBehaviour
{
    private Cloth cloth;
    private Transform refTransform;
	private Vector3 lastPos;
	private Quaternion lastRot;
	private bool clothIsDirty;

	public Transform catchUpBone;

	public float catchUpDistance = 0.5f;
	public float catchUpAngle = 25.0f;
	public bool clearOnLateUpdate = false;

	private float storedWorldVelocityScale;
	private float storedWorldAccelerationScale;

	void OnEnable()
    {
	    cloth = GetComponent<Cloth>();
	    if (!cloth)
	    {
			return;
	    }

	    // Captured here so SetWorldSpaceAcceleration(true) can restore the values that it zeroes.
	    storedWorldVelocityScale = cloth.worldVelocityScale;
		storedWorldAccelerationScale = cloth.worldAccelerationScale;

        refTransform = (catchUpBone != null ? catchUpBone : transform);
        ClearCloth();
		StoreTransform();
    }

    void Update()
    {
		if (!cloth)
		{
			return;
		}

        if (clothIsDirty)
        {
            clothIsDirty = false;
            cloth.enabled = true;
        }

        if (refTransform.hasChanged)
        {
			// The thresholds apply to each observed change, not to the total, because
			// StoreTransform runs after every change. With catchUpDistance 0.5, steps of 0.3 never
			// clear the cloth, while a single 2-unit teleport does.
			if (Vector3.Distance(refTransform.position, lastPos) > catchUpDistance ||
				Quaternion.Angle(refTransform.rotation, lastRot) > catchUpAngle)
			{
				ClearCloth();
			}
			
			StoreTransform();
        }
    }

    void ClearCloth()
    {
        if(cloth != null)
        {
            cloth.ClearTransformMotion();
            cloth.enabled = false;
	        clothIsDirty = true;
        }
    }

    void StoreTransform()
    {
        if (refTransform != null)
        {
            lastPos = refTransform.position;
            lastRot = refTransform.rotation;

            // Resetting hasChanged means the next Update reacts only to movement after this point.
            refTransform.hasChanged = false;
        }
    }

    public void ForceClearCloth()
    {
        ClearCloth();
		StoreTransform();
    }

    public void ClearTransformMotionOnLateUpdate(bool active)
    {
	    clearOnLateUpdate = active;
    }

    public void SetWorldSpaceAcceleration(bool active)
    {
		cloth.worldVelocityScale = active ? storedWorldVelocityScale : 0.0f;
		cloth.worldAccelerationScale = active ? storedWorldAccelerationScale : 0.0f;
	}

	void LateUpdate()
	{
		if (clearOnLateUpdate)
		{
			cloth.ClearTransformMotion();
		}
	}
}
