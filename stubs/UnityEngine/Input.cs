// Stand-in for the Unity engine (not Unity): the keys down in this frame, as the host gives them, and a fixed time step.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        internal static readonly HashSet<string> keysDown = new HashSet<string>();

        public static bool anyKeyDown { get { return keysDown.Count > 0; } }

        public static bool GetKeyDown(string name)
        {
            return keysDown.Contains(name);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            switch (key)
            {
                case KeyCode.Space: return GetKeyDown("space");
                case KeyCode.UpArrow: return GetKeyDown("up");
                case KeyCode.DownArrow: return GetKeyDown("down");
                case KeyCode.LeftArrow: return GetKeyDown("left");
                default: return GetKeyDown("right");
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.Step; } }
        public static float time { get; internal set; }
    }
}
