using System;

/// <summary>
/// Platform Mask used for Achievement, Rich Presence and Leaderboards
/// </summary>
[Flags]
public enum PlatformMask
{
    /// <summary>
    /// Each platform is one bit so masks combine, e.g. PS4 | Windows = 5.
    /// </summary>
    None    = 0,    // For an item that will not be assigned to any platform, leave as 0 otherwise use the platform specific values below
    PS4     = 1 << 0,
    XboxOne = 1 << 1,
    Windows = 1 << 2,
    MacOrLinux = 1 << 3,
    EA = 1 << 4
}
