/*
 * Camera path used in two stages: its first selection enables this object and sets the duels
 * camera flag, and once it has been shown and then disabled, later selections pass on to
 * secondCamera and IsCurrent mirrors that camera. A game reset deselects it and restores the first
 * stage.
 */
using UnityEngine;

public class CPCamera : NORRELIACameraPath
{
	public NORRELIACameraPath secondCamera;
	bool first = true;

	public override bool IsCurrent
	{
		get
		{
			if (first || secondCamera == null)
				return currentCameraPath == (NORRELIACameraPath)this;

			return secondCamera.IsCurrent;
		}
	}

	private void Awake()
	{
		GameEventManager.OnGameReset += OnGameReset;
	}

	private void OnDestroy()
	{
		GameEventManager.OnGameReset -= OnGameReset;
	}

	private void OnGameReset()
	{
		if(currentCameraPath == (NORRELIACameraPath)this)
		{
			DisableCamera();
			currentCameraPath = null;
		}

		first = true;
	}

	protected override void EnableCamera()
	{
		if (first || secondCamera == null)
		{
			base.EnableCamera();
			// Setting Duel Flag...
			UnitySingleton<CameraManager>.Instance.SetDuelsCamera(true);
			gameObject.SetActive(true);
		}
		else
			secondCamera.SelectCamera();//pass control to the second camera
	}

	protected override void DisableCamera()
	{
		base.DisableCamera();

		if (gameObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
			// Only a disable that actually hides an active object ends the first stage; a disable
			// while already inactive leaves it set.
			first = false;
		}
	}
}
