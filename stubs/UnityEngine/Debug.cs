// Stand-in for UnityEngine.Debug: console logging, written to standard output.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Log messages. Every message is one line on standard output; warnings and errors carry a prefix.
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Logs a message.
        /// </summary>
        public static void Log(object message)
        {
            Console.Out.WriteLine(Text(message));
        }

        /// <summary>
        /// Logs a warning.
        /// </summary>
        public static void LogWarning(object message)
        {
            Console.Out.WriteLine("Warning: " + Text(message));
        }

        /// <summary>
        /// Logs an error.
        /// </summary>
        public static void LogError(object message)
        {
            Console.Out.WriteLine("Error: " + Text(message));
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
