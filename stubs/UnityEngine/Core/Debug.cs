// Stand-in for Unity's Debug: log lines go to standard output and are kept by the host; lines are not drawn.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(message, ""); }

        public static void LogWarning(object message) { Write(message, "Warning: "); }

        public static void LogError(object message) { Write(message, "Error: "); }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        static void Write(object message, string level)
        {
            var line = level + (message == null ? "Null" : message.ToString());
            UnityHost.log.Add(line);
            if (UnityHost.EchoLog) Console.WriteLine(line);
        }
    }
}
