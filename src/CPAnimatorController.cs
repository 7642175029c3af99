/*
 * Ties a CameraPathAnimator to this object's enabled state: enabling plays it when playOnEnable is
 * set, and disabling stops it.
 */
using UnityEngine;

[RequireComponent(typeof(CameraPathAnimator))]
public class CPAnimatorController : MonoBehaviour
{
    /// <summary>
    /// Read only in OnEnable, so a change while enabled takes effect at the next enable.
    /// </summary>
    [SerializeField]
    bool playOnEnable;
    CameraPathAnimator cpAnimator;

    void Awake()
    {
        cpAnimator = GetComponent<CameraPathAnimator>();
    }

    void OnEnable()
    {
        if (cpAnimator && playOnEnable)
        {
            // Enable the camera path animation             
            cpAnimator.Play();
        }
    }
    void OnDisable()
    {
        if (cpAnimator)
        {
            // Disable the camera path animation             
            cpAnimator.Stop();
        }
    }
}
