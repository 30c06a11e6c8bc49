// Stand-in for UnityEngine.Debug: the console is standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception e)
        {
            // Only the first trace line is printed; Unity logs the whole trace.
            string[] trace = (e.StackTrace ?? "").Split('\n');
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + trace[0].Trim());
        }
    }
}
