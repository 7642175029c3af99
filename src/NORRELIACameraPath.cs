/*
 * Keeps one shared current camera path: selecting another path disables the old one, records the
 * new one and then enables it, while reselecting the current path does nothing.
 */
using UnityEngine;

public class NORRELIACameraPath : MonoBehaviour
{
	protected static NORRELIACameraPath currentCameraPath = null;


	public virtual bool IsCurrent
	{
		get
		{
			return currentCameraPath == (NORRELIACameraPath)this;
		}
	}

	public virtual void SelectCamera()
	{
		if (currentCameraPath != (NORRELIACameraPath)this)
		{
			if (currentCameraPath)
				currentCameraPath.DisableCamera();

			currentCameraPath = (NORRELIACameraPath)this;

			EnableCamera();
		}
	}

	protected virtual void EnableCamera() {}
	protected virtual void DisableCamera() {}
}
