// Stand-in for the game engine's input (UnityEngine): keys and touches are set by the host, which
// plays the user's part.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, A, D, Space, LeftArrow, RightArrow, Print,
    }

    public enum TouchPhase
    {
        Began, Moved, Ended,
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressedSinceLastFrame = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];

        // Host: hold or release a key; a key pressed between frames is "down" during the next frame.
        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld && held.Add(key))
            {
                pressedSinceLastFrame.Add(key);
            }
            else if (!isHeld)
            {
                held.Remove(key);
            }
        }

        // Host: the touches on the screen from the next frame on.
        public static void SetTouches(params Touch[] current) => touches = current;

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressedSinceLastFrame);
            pressedSinceLastFrame.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            pressedSinceLastFrame.Clear();
            down.Clear();
            touches = new Touch[0];
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool anyKeyDown => down.Count > 0;

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        public static float GetAxis(string axisName)
        {
            if (axisName != "Horizontal")
            {
                return 0;
            }
            float value = 0;
            if (held.Contains(KeyCode.A) || held.Contains(KeyCode.LeftArrow))
            {
                value -= 1;
            }
            if (held.Contains(KeyCode.D) || held.Contains(KeyCode.RightArrow))
            {
                value += 1;
            }
            return value;
        }
    }
}
