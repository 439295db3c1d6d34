using UnityEngine;

/// <summary>
/// The game's log calls, written to the engine's log.
/// </summary>
public class DebuggerUtil
{
    public static void Log(string msg)
    {
        Debug.Log(msg);
    }

    public static void LogInfo(string msg)
    {
        Debug.Log(msg);
    }

    public static void LogError(string msg)
    {
        Debug.LogError(msg);
    }
}
