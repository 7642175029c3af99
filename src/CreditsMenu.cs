/*
 * Starts the assigned credits sequence every time this menu's object becomes enabled.
 */
using UnityEngine;

public class CreditsMenu : MonoBehaviour
{
    public CreditsHandler credits;
    void OnEnable()
    {
        credits.Launch();
    }
}
