// Stand-in for Unity's UnityEngine.Debug: log lines go to the console; the debug lines drawn in
// the scene view have no view to go to.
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
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }
}
