// Stand-in for the Unity engine (UnityEngine): Debug. Lines go to the host (EngineHost.Logs).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => EngineHost.Loga("Log: " + message);
        public static void LogWarning(object message) => EngineHost.Loga("Warning: " + message);
        public static void LogError(object message) => EngineHost.Loga("Error: " + message);

        public static void LogException(Exception exception)
        {
            var pilha = (exception.StackTrace ?? "").Split('\n');
            // Only the first trace line is logged; Unity logs the whole trace.
            EngineHost.Loga("Error: " + exception.GetType().Name + ": " + exception.Message + (pilha.Length > 0 ? " " + pilha[0].Trim() : ""));
        }
    }
}
