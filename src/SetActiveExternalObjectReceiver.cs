/*
 * Activates or deactivates its own GameObject when a cutscene event carries a matching string.
 */
using UnityEngine;

public class SetActiveExternalObjectReceiver : MonoBehaviour
{
	public string stringReference;

	void Start()
	{
		// It stays subscribed until OnDestroy, so after deactivating itself it can still be
		// reactivated by a later event.
		VFXEventManager.OnCutsceneSetActiveExternalGameObject += HandleSetActive;
	}
    void OnDestroy()
    {
        VFXEventManager.OnCutsceneSetActiveExternalGameObject -= HandleSetActive;
    }

	void HandleSetActive(string stringValue, bool bActive)
	{
		if(stringReference == stringValue)
		{
			gameObject.SetActive( bActive );
		}
	}
}
