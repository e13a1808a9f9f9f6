/*
 * Logging facade whose methods take a message and do nothing with it, so calls produce no output.
 */
using UnityEngine;

/// <summary>
/// Unity debug info.
/// </summary>
public class SDebug {
    public static void Log(object message) {
    }

    public static void LogWarning(object message) {
    }

    public static void LogWarning(object message, Object context) {
    }

    public static void LogError(object message) {
    }

    public static void LogError(object message, Object context) {
    }
}
