/*
 * Plays the attached VFXTimeline when an object tagged as the player enters this object's trigger,
 * and hard-stops it on game reset.
 */
using UnityEngine;

[RequireComponent(typeof(VFXTimeline))]
public class VFXTimelineTrigger : MonoBehaviour
{
	VFXTimeline vfxTimeline;
	Rigidbody m_rigidbody;

	// Use this for initialization
	void Start()
	{
		// The kinematic Rigidbody lets trigger contacts be reported without physics moving this
		// object.
		m_rigidbody = gameObject.AddComponent<Rigidbody>();
		m_rigidbody.isKinematic = true;

		vfxTimeline = GetComponent<VFXTimeline>();

		GameEventManager.OnGameReset += OnGameReset;
	}

	void OnDestroy()
	{
		GameEventManager.OnGameReset -= OnGameReset;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag(NORRELIAStrings.tagPlayer) && vfxTimeline)
		{
			vfxTimeline.Play(false);
		}
	}

	void OnGameReset()
	{
		if (vfxTimeline)
			vfxTimeline.HardStop();
	}
}
