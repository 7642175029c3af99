/*
 * Passes a first-launch flag, set from outside through a write-only property, to the Animator's
 * FirstLaunch parameter each time the object is enabled.
 */
using UnityEngine;

public class TitleMenu : MonoBehaviour
{
    bool _firstLaunch;

    public bool FirstLaunch
    {
        set { _firstLaunch = value; }
    }

    void Start() { }

    void OnEnable()
    {
        GetComponent<Animator>().SetBool("FirstLaunch", _firstLaunch);
    }
}
