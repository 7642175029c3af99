using UnityEngine;
using Steamworks;

/// <summary>
/// Steam Script
/// Just for debugging purposes
/// </summary>
public class SteamScript : MonoBehaviour {

    /// <summary>
    /// Reads SteamFriends.GetPersonaName()
    /// if we have initialized our SteamManager
    /// </summary>
	void Start () 
    {
        // Reads the name only when Steam is initialized; the value is not used further.
        if (SteamManager.Initialized)
        {
            string name = SteamFriends.GetPersonaName();
        }
	}
}
