/*
 * Forwards messages and errors straight to Unity's Debug log.
 */
using UnityEngine;

public class AppDebug
{
    public AppDebug() { }

    public static void Log(object message)
    {

        Debug.Log(message);

    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }


}
