// Stand-in for the engine's immediate-mode GUI: each frame's draws are recorded for the host, and a
// Button answers true for the frame's click (the mouse coming up) inside its rect while enabled.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>One recorded draw: its kind, screen rect, texture or skin name, text and enabled state.</summary>
    public class GUIDraw
    {
        public string kind, name, text;
        public Rect rect;
        public bool enabled;

        public override string ToString()
        {
            return kind + " " + name + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\"") + " " + rect + (enabled ? "" : " disabled");
        }
    }

    public static class GUI
    {
        static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        static GUISkin current;
        static Vector2? click;

        public static GUISkin skin { get { return current ?? defaultSkin; } set { current = value; } }
        public static bool enabled { get; set; }
        /// <summary>
        /// The depth is stored but never read, so it has no effect on draw order, unlike Unity,
        /// where a lower depth draws on top.
        /// </summary>
        public static int depth { get; set; }

        internal static void BeginFrame()
        {
            groups.Clear();
            groups.Push(new Vector2(0, 0));
            click = null;
            if (Input.GetMouseButtonUp(0)) click = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        }

        static Rect Record(string kind, Rect position, string name, string text)
        {
            Vector2 origin = groups.Peek();
            Rect r = new Rect(position.x + origin.x, position.y + origin.y, position.width, position.height);
            Engine.draws.Add(new GUIDraw { kind = kind, rect = r, name = name, text = text, enabled = enabled });
            return r;
        }

        public static bool Button(Rect position, string text)
        {
            Rect r = Record("button", position, skin.name, text);
            if (click == null || !enabled || !r.Contains(click.Value)) return false;
            click = null;
            return true;
        }

        public static void Label(Rect position, string text) { Record("label", position, skin.name, text); }
        public static void DrawTexture(Rect position, Texture image) { Record("texture", position, image == null ? "null" : image.name, null); }
        /// <summary>
        /// texCoords is ignored and the whole texture is recorded, where Unity draws only the part
        /// of the image that the texCoords rect selects.
        /// </summary>
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { DrawTexture(position, image); }

        public static void BeginGroup(Rect position)
        {
            Vector2 origin = groups.Peek();
            groups.Push(new Vector2(origin.x + position.x, origin.y + position.y));
        }

        public static void EndGroup() { groups.Pop(); }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState { background = new Texture2D() };
        public GUIStyleState active = new GUIStyleState { background = new Texture2D() };
        public int fontSize;
        public FontStyle fontStyle;
    }

    /// <summary>A skin whose styles have blank 64 x 64 backgrounds, as the game's art is missing.</summary>
    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle();
    }
}
