/*
 * Saves settings through SettingsManager.Instance once for each press of the Return key.
 */
using UnityEngine;

public class TestSettings : MonoBehaviour {

	void Start ()
	{
	}

	void Update ()
	{
        if (Input.GetKeyDown(KeyCode.Return))
        {
            SettingsManager.Instance.Save();
        }
	}
}
