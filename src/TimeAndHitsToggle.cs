/*
 * Uses the base toggle handler unchanged, adding no behaviour of its own.
 */
using UnityEngine;

public class TimeAndHitsToggle : ToggleSettingsHandler
{
}
