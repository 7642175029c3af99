using UnityEngine;
using UnityEngine.SocialPlatforms;
using Steamworks;

/// <summary>
/// Steam Local User Class
/// Local User information
/// </summary>
public class SteamLocalUser : SteamUser
{
    
}
