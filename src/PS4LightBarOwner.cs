/*
 * Component holding a single public ownerName string and no behavior.
 */
using UnityEngine;

public class PS4LightBarOwner : MonoBehaviour
{
	public string ownerName;
}
