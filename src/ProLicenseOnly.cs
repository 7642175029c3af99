/*
 * A component whose Start hook is empty, so it does nothing when Unity runs it.
 */
using UnityEngine;

public class ProLicenseOnly : MonoBehaviour
{
    void Start()
    {
    }
}
