using UnityEngine;

/// <summary> wrapper for Debug.Log calls, so that we can disable them easily </summary>
public static class Logger
{
    public static void Log(ELogType logType, string debugString, string color = null)
    {
        if ((Tweakables.instance.loggerSettings.logFilter & logType) == 0 || color != null) {
        }
    }
}
