/*
 * Asset holding a list of animation state names as strings.
 */
using UnityEngine;


public class IGSGrabAnimSetup : ScriptableObject
{
    public string[] animStates;
}
