// Stand-in for the Unity engine (UnityEngine): Debug. Lines go to the host (EngineHost.Logs).
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => EngineHost.Loga("Log: " + message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => EngineHost.Loga("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => EngineHost.Loga("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));

        public static void LogException(Exception exception)
        {
            var pilha = (exception.StackTrace ?? "").Split('\n');
            EngineHost.Loga("Error: " + exception.GetType().Name + ": " + exception.Message + (pilha.Length > 0 ? " " + pilha[0].Trim() : ""));
        }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
    }
}
