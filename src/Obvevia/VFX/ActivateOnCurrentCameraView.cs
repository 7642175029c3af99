/*
 * In each LateUpdate, turns every listed object on while VFXHelper.currentCam's forward.y is at or
 * above activateOverDirectionY, and off below it. Setting invert swaps the two states.
 */
using UnityEngine;

namespace Obvevia.VFX
{
	public class ActivateOnCurrentCameraView : MonoBehaviour
	{
		public GameObject[] gameObjects;
		public float activateOverDirectionY = 0f;
		public bool invert = false;

		void LateUpdate()
		{
			if(VFXHelper.currentCam == null) return;
		
			if(VFXHelper.currentCam.transform.forward.y < activateOverDirectionY)
				Activate(false);
			else
				Activate(true);
		}

		void Activate(bool value)
		{
			for(int i = 0; i < gameObjects.Length; i++)
			{
				gameObjects[i].SetActive(invert ? !value: value);
			}
		}
	}
}
