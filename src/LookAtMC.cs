/*
 * Each frame points the head-look controller at the current player's position raised by 1.65 on
 * the y axis, keeping the last target while no player exists.
 */
using UnityEngine;

public class LookAtMC : MonoBehaviour
{
	private HeadLookController headLookController;

	private void Awake()
	{
		this.headLookController = base.GetComponent<HeadLookController>();
	}

	private void Update()
	{
		GameObject currentPlayerGameObject = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerGameObject();
		if (currentPlayerGameObject != null)
		{
			this.headLookController.target = currentPlayerGameObject.transform.position + new Vector3(0f, 1.65f, 0f);
		}
	}
}
