/*
 * Short-named wrappers that send info, warning and error messages to Unity's Debug log.
 */
using UnityEngine;

public static class Log
{
    public static void i(string message)
    {
        Debug.Log(message);
    }

    public static void w(string message)
    {
        Debug.LogWarning(message);
    }

    public static void e(string message)
    {
        Debug.LogError(message);
    }
}
