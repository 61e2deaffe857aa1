// Stand-in for Unity's Input: keys, touches and the mouse position as the host sets them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static Vector3 mousePosition { get; internal set; }

        internal static void ResetState()
        {
            held.Clear();
            down.Clear();
            touches.Clear();
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Touch here carries only a position, while Unity's Touch also has phase, fingerId and
    /// deltaPosition.
    /// </summary>
    public struct Touch
    {
        public Vector2 position { get; internal set; }
    }
}
