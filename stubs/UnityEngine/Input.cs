// A stand-in for the Unity engine, not the engine: input, screen, cursor and time, with the calls
// that the example makes to feed a frame its input.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { I = 105, Menu = 319 }

    public enum TouchPhase { Ended }

    public struct Touch
    {
        public Vector3 position;
        public TouchPhase phase;
        public int tapCount;
    }

    public static class Input
    {
        /// <summary>The pointer in screen pixels, origin bottom left.</summary>
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        static readonly HashSet<object> released = new HashSet<object>();

        public static bool GetMouseButtonUp(int button) => released.Contains(button);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);

        /// <summary>The host's side: a mouse button (int) or a key released in the coming frame.</summary>
        public static void Release(object buttonOrKey) => released.Add(buttonOrKey);

        internal static void EndFrame()
        {
            released.Clear();
            touches = new Touch[0];
        }
    }

    public static class Screen
    {
        public static int width = 800, height = 600;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Time
    {
        public static float time, deltaTime;
    }
}
