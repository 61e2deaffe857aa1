// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUILayoutOption, Event): nothing is drawn and no button is ever clicked; OnGUI gets a Layout and a Repaint event each frame.
namespace UnityEngine
{
    public class GUI
    {
        public delegate void WindowFunction(int id);

        public static bool Button(Rect position, string text) { return false; }

        public static void Label(Rect position, string text) { }

        public static void Label(Rect position, string text, GUIStyle style) { }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
    }

    public class GUILayout
    {
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }

        public static void EndScrollView() { }

        public static void Box(string text, params GUILayoutOption[] options) { }

        public static void Label(string text, params GUILayoutOption[] options) { }

        public static void Space(float pixels) { }
    }

    public enum EventType
    {
        Repaint = 7,
        Layout = 8,
    }

    // The event OnGUI is called for (null outside OnGUI).
    public sealed class Event
    {
        public static Event current { get; internal set; }

        public EventType type { get; internal set; }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public sealed class GUIStyle
    {
        internal string styleName;

        internal GUIStyle(string name)
        {
            styleName = name;
        }

        public static implicit operator GUIStyle(string str)
        {
            return new GUIStyle(str);
        }
    }
}
