/*
 * Toggles a list of GameObjects when VFXEventManager reports that a cutscene camera state with a
 * configured name was entered. Activation and deactivation each have their own enable flag and
 * name, and Awake applies an initial state.
 */
using UnityEngine;

public class SetActiveOnCutsceneCameraStateEnter : MonoBehaviour 
{
	public bool activeOnAwake = false;

	public bool useActive;
	public string activeOnAnim;

	public bool useDeactive;
	public string deactiveOnAnim;

	public GameObject[] gameObjects;

	void Awake()
	{
		// Runs once before any event arrives, so the list starts active or inactive according to
		// activeOnAwake.
		Activate(activeOnAwake);
	}

	void OnEnable()
	{
		// The explicit delegate selects the string overload of Activate; removal in OnDisable
		// works because delegates with the same target and method compare equal.
		VFXEventManager.OnCutsceneCameraStateEnter += new VFXEventManager.stringEvent(Activate);
	}
	void OnDisable()
	{
		VFXEventManager.OnCutsceneCameraStateEnter -= new VFXEventManager.stringEvent(Activate);
	}

	void Activate(string animName)
	{
		// Both checks can pass for one name; deactivation runs second and wins.
		if(useActive && activeOnAnim == animName)
			Activate(true);
		if(useDeactive && deactiveOnAnim == animName)
			Activate(false);
	}

	void Activate(bool value)
	{
		for (int i = 0; i < gameObjects.Length; i++)
		{
            if (gameObjects[i] != null)
                gameObjects[i].SetActive(value);
		}
	}
}
