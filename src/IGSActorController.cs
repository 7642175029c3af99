/*
 * An empty MonoBehaviour that IGSActorHandler looks for on child objects and switches back on.
 */
using UnityEngine;

public class IGSActorController : MonoBehaviour
{
}
