// Stand-in for the game engine: Debug logging, one line each on the host's output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static int ErrorCount { get; internal set; }

        public static void Log(object message) { Engine.Output(Convert.ToString(message)); }
        public static void LogWarning(object message) { Engine.Output("Warning: " + message); }
        public static void LogError(object message) { ErrorCount++; Engine.Output("Error: " + message); }
        public static void LogException(Exception exception) { ErrorCount++; Engine.Output("Exception: " + exception); }
    }
}
