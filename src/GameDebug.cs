/*
 * Wraps Unity's Debug logging so that log, warning and error messages reach the console only while
 * the static EnableLog flag, false by default, is true.
 */
using UnityEngine;

public class GameDebug
{
    public static bool EnableLog = false;

    public static void Log(object message)
    {
        if (EnableLog)
        {
            Debug.Log(message);
        }
    }

    public static void LogError(object message)
    {
        if (EnableLog)
        {
            Debug.LogError(message);
        }
    }

    public static void LogWarning(object message)
    {
        if (EnableLog)
        {
            Debug.LogWarning(message);
        }
    }
}
