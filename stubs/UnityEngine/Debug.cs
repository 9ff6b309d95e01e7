// Stand-in for UnityEngine's Debug (Unity is not on this machine): log lines go to standard output; errors, exceptions and failed asserts to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(Text(message));

        public static void LogError(object message) => Console.Error.WriteLine(Text(message));

        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);

        public static void Assert(bool condition) => Assert(condition, "Assertion failed");

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                Console.Error.WriteLine(Text(message) + Environment.NewLine + Environment.StackTrace);
            }
        }

        private static string Text(object message) => message is null ? "Null" : message.ToString();
    }
}
