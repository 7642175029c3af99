/*
 * Component with empty Start and Update methods; it adds no behavior.
 */
#pragma warning disable 0114
using UnityEngine;

public class UILifeBarGuardian : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
