/*
 * Each frame moves the parent object so that its x matches the current player pawn's x, while
 * keeping its y and z.
 */
using UnityEngine;

public class TheVoiceMovingPlatformTest : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// position returns a struct copy, so the edited value has to be assigned back to the
		// parent transform to take effect.
		var parent = this.transform.parent.position;
		parent.x = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().transform.position.x;
		this.transform.parent.position = parent;
	}
}
