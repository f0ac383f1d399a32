// Engine stand-in: the log, written to the console; exceptions are also kept by EngineHost.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Always true here; a Unity release player gives false.
        /// </summary>
        public static bool isDebugBuild
        {
            get { return true; }
        }

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void Log(object message, Object context)
        {
            Write(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogError(object message, Object context)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            EngineHost.LogException(exception);
            Write(LogType.Exception, exception.ToString());
        }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text);
            // An exception passes on the logging call's stack, not the exception's own stack as
            // Unity reports it.
            Application.Report(text, type == LogType.Exception ? Environment.StackTrace : string.Empty, type);
        }
    }
}
