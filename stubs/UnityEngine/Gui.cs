// Stand-in for Unity's engine (UnityEngine): the immediate-mode GUI (each call recorded for the
// host), Screen, Input and Time.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GuiCall
    {
        public string kind, content;
        public Rect rect;
        public override string ToString() => $"{kind} {rect} {content}";
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static int depth;
        internal static Vector2? click;
        static bool clickTaken;
        /// <summary>The calls of the last frame, in order.</summary>
        public static List<GuiCall> Calls { get; private set; } = new List<GuiCall>();

        internal static void BeginFrame() { Calls = new List<GuiCall>(); clickTaken = false; }

        static void Record(string kind, Rect rect, string content) => Calls.Add(new GuiCall { kind = kind, rect = rect, content = content });

        public static void DrawTexture(Rect position, Texture image) => Record("DrawTexture", position, image?.name);
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image);
        public static void Label(Rect position, string text) => Record("Label", position, text);
        public static bool Button(Rect position, Texture image) => Button(position, image?.name, "Button");
        public static bool Button(Rect position, string text) => Button(position, text, "Button");

        static bool Button(Rect position, string content, string kind)
        {
            Record(kind, position, content);
            if (clickTaken || click == null || !position.Contains(click.Value)) return false;
            return clickTaken = true;
        }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), button = new GUIStyle();
        public GUIStyle GetStyle(string styleName) => styleName == "button" ? button : label;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static bool lockCursor, showCursor = true;
    }

    /// <summary>
    /// Only these keys exist here, and their numbers differ from Unity's key codes.
    /// </summary>
    public enum KeyCode { None, Escape, Return, Space, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime keeps whatever value is set and timeScale never scales it, unlike Unity, where
        /// deltaTime is the measured frame time times timeScale.
        /// </summary>
        public static float deltaTime = 0.02f, timeScale = 1, time, timeSinceLevelLoad;
    }
}
