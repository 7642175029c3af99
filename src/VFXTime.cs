/*
 * Shared clock holder: instance returns the VFXTime already in the scene, or creates one on a
 * hidden GameObject that is not saved with the scene. Other code reads its time and deltaTime
 * fields.
 */
using UnityEngine;

public class VFXTime : MonoBehaviour {

	private static VFXTime _instance;
    public static VFXTime instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (VFXTime)FindObjectOfType(typeof(VFXTime));

                if (_instance == null)
                {
                    GameObject go = new GameObject("VFXTime");
					go.hideFlags=HideFlags.HideAndDontSave;
                    _instance = go.AddComponent<VFXTime>();
                }
            }

            return _instance;
        }
    }

    public float time;
    public float deltaTime;
    float _lastTime;
}
