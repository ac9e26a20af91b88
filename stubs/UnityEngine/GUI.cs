// Engine stand-in (not Unity): immediate-mode GUI. Each drawn element is recorded with its rect
// and text in Engine.Drawn; a click queued through Engine.Click (a button's text) or
// Engine.ClickAt (a point) makes that button return true in that frame.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum EventType { MouseDown, MouseUp, Repaint, Layout }

    [System.Serializable]
    public class GUIStyleState
    {
        public Color textColor = Color.black;
        public Texture2D background;
    }

    [System.Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public int fontSize;
        public Font font;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap, richText;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
            fontSize = other.fontSize; font = other.font; fontStyle = other.fontStyle;
            alignment = other.alignment; wordWrap = other.wordWrap; richText = other.richText;
        }
        public static implicit operator GUIStyle(string name) => new GUIStyle();
    }

    public class GUIContent
    {
        public string text = "";
        public Texture image;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle();
    }

    public static class GUI
    {
        public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
        public static int depth;
        public static bool enabled = true;
        public static GUISkin skin = new GUISkin();

        static void Record(string kind, Rect r, string text) =>
            Engine.Drawn.Add(new GUIElement { Kind = kind, Rect = r, Text = text ?? "" });
        static string Text(Texture t) => t == null ? "" : "[" + t.name + "]";

        static bool Pressed(Rect r, string text)
        {
            Record("Button", r, text);
            bool hit = enabled && (Engine.clickText != null && text != "" && Engine.clickText.Trim() == text.Trim()
                || Engine.clickPoint is Vector2 p && r.Contains(p));
            if (hit) { Engine.ClickHit = true; Engine.clickText = null; Engine.clickPoint = null; }
            return hit;
        }
        public static bool Button(Rect r, string text) => Pressed(r, text);
        public static bool Button(Rect r, string text, GUIStyle style) => Pressed(r, text);
        public static bool Button(Rect r, Texture image) => Pressed(r, Text(image));
        public static bool Button(Rect r, Texture image, GUIStyle style) => Pressed(r, Text(image));
        public static bool Button(Rect r, GUIContent content) => Pressed(r, content.text != "" ? content.text : Text(content.image));
        public static bool Button(Rect r, GUIContent content, GUIStyle style) => Button(r, content);

        public static void Label(Rect r, string text) => Record("Label", r, text);
        public static void Label(Rect r, string text, GUIStyle style) => Record("Label", r, text);
        public static void Label(Rect r, Texture image) => Record("Texture", r, Text(image));
        public static void Label(Rect r, Texture image, GUIStyle style) => Record("Texture", r, Text(image));
        public static void Label(Rect r, GUIContent content) => Record("Label", r, content.text);
        public static void Label(Rect r, GUIContent content, GUIStyle style) => Record("Label", r, content.text);
        public static void Box(Rect r, string text) => Record("Box", r, text);
        public static void Box(Rect r, string text, GUIStyle style) => Record("Box", r, text);
        public static void Box(Rect r, Texture image) => Record("Box", r, Text(image));
        public static void DrawTexture(Rect r, Texture image) => Record("Texture", r, Text(image));
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode) => Record("Texture", r, Text(image));
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) => Record("Texture", r, Text(image));
        public static bool Toggle(Rect r, bool value, string text) => Pressed(r, text) ? !value : value;
        public static bool Toggle(Rect r, bool value, string text, GUIStyle style) => Toggle(r, value, text);
    }

    public class GUILayoutOption { }
    public static class GUILayout
    {
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => Label(text, options);
        public static void Label(string text, params GUILayoutOption[] options) =>
            Engine.Drawn.Add(new GUIElement { Kind = "Label", Text = text ?? "" });
    }
}
