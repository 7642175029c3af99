using UnityEngine;

/// <summary>
/// Standard resolutions supported by the option menu. Assigned enum values take directly into account the 16/9 format (assuming width of 16).
/// custom = custom settings
/// none = disable dynamic render texture resolution
/// </summary>
public enum RenderTextureResolution
{
    /// <summary>
    /// Values are heights at 16:9, e.g. p720 gives 720 * 16 / 9 = 1280 wide. none (99999) and
    /// custom (-1) are not real heights.
    /// </summary>
    none = 99999,
    p540 = 540,
    p720 = 720,
    p900 = 900,
    p1080 = 1080,
    custom = -1
};
