/*
 * Each time the object is enabled, copies the first-launch flag into the attached Animator's
 * FirstLaunch parameter, so the flag must be set before enabling.
 */
using UnityEngine;

public class LaunchOptionsMenu : MonoBehaviour
{
	private bool _firstLaunch;

	public bool FirstLaunch
	{
		set
		{
			_firstLaunch = value;
		}
	}

	private void Start()
	{
	}

	private void OnEnable()
	{
		GetComponent<Animator>().SetBool("FirstLaunch", _firstLaunch);
	}
}
