/*
 * A MonoBehaviour whose Start and Update methods are empty.
 */
using UnityEngine;

public class BossesScriptablePhases : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
