// Stand-in for the game engine's Debug log and Time (UnityEngine). The log goes to the console and
// to Engine.Log; the frame time is fixed at one fixed step a frame.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string line)
        {
            Engine.Log.Add(line);
            if (Engine.EchoLog)
            {
                Console.WriteLine(line);
            }
        }

        public static void Log(object message) => Write(Convert.ToString(message));

        public static void LogWarning(object message) => Write("Warning: " + message);

        public static void LogException(Exception exception)
        {
            Engine.Errors.Add(exception);
            Write("Exception: " + exception);
        }
    }

    public static class Time
    {
        internal static bool inFixedStep;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float deltaTime => inFixedStep ? fixedDeltaTime : fixedDeltaTime * timeScale;
    }
}
