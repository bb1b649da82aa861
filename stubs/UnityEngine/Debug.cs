// Stand-in for the Unity engine.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            // Writes to standard output instead of Unity's console, with no stack trace.
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[error] " + message);
        }

        public static void LogException(Exception exception)
        {
            StackFrame frame = new StackTrace(exception).GetFrame(0);
            string where = frame?.GetMethod() == null ? "" : " (at " + frame.GetMethod().DeclaringType?.Name + "." + frame.GetMethod().Name + ")";
            LogError(exception.GetType().Name + ": " + exception.Message + where);
        }
    }
}
