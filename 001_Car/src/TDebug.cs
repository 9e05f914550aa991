using UnityEngine;

/// <summary>
/// The game's own log.
/// </summary>
public static class TDebug
{
    public static void LogError(string message)
    {
        Debug.LogError(message);
    }
}
