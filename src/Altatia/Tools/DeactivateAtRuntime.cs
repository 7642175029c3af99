/*
 * Turns its own GameObject off in Awake, before it can run a frame.
 */
using UnityEngine;

namespace Altatia.Tools
{
    public class DeactivateAtRuntime : MonoBehaviour
    {
        void Awake()
        {
            gameObject.SetActive(false);
        }
    }
}
