// Stand-in for UnityEngine.Debug: log lines go to EngineHost.Log and the console; nothing is drawn.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => EngineHost.Write(Text(message));

        public static void Log(object message, Object context) => Log(message);

        public static void LogWarning(object message) => EngineHost.Write("Warning: " + Text(message));

        public static void LogWarning(object message, Object context) => LogWarning(message);

        public static void LogError(object message) => EngineHost.Write("Error: " + Text(message));

        public static void LogError(object message, Object context) => LogError(message);

        public static void LogException(Exception exception)
        {
            EngineHost.Exceptions.Add(exception);
            EngineHost.Write("Exception: " + exception.GetType().Name + ": " + exception.Message);
            Console.WriteLine(exception.StackTrace);
        }

        public static void LogException(Exception exception, Object context) => LogException(exception);

        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which shows the ray in the Scene view for the
        /// given duration.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }

        static string Text(object message) => message == null ? "Null" : message.ToString();
    }
}
