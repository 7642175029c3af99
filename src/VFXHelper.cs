/*
 * Returns the first enabled camera, in Camera.allCameras order, whose depth is exactly -1 or 0, or
 * null if none matches.
 */
using UnityEngine;

public static class VFXHelper {
	
	public static Camera currentCam{
		get { return GetCurrentCamera(); }
	}
		
	private static Camera GetCurrentCamera(){
		
		if(Camera.allCamerasCount < 1){
			return null;
		}
		
		for(int i=0; i<Camera.allCamerasCount; i++){
			if(Camera.allCameras[i].depth == -1 || Camera.allCameras[i].depth == 0) return Camera.allCameras[i];
		}
		
		return null;
	}
}
