// Engine stand-in (not Unity): immediate-mode GUI. Each drawn element is recorded with its rect
// and text in Engine.Drawn; a click queued through Engine.Click (a button's text) or
// Engine.ClickAt (a point) makes that button return true in that frame.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter }

    [System.Serializable]
    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    [System.Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
        public Font font;
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyle() { }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static bool enabled = true;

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
        public static bool Button(Rect r, string text, GUIStyle style) => Pressed(r, text);
        public static bool Button(Rect r, Texture image, GUIStyle style) => Pressed(r, Text(image));

        public static void Label(Rect r, string text) => Record("Label", r, text);
        public static void Label(Rect r, string text, GUIStyle style) => Record("Label", r, text);
        public static void DrawTexture(Rect r, Texture image) => Record("Texture", r, Text(image));
    }

    public enum EventType { Repaint }

    /// <summary>The GUI event being handled: the stand-in's one OnGUI pass a frame is the repaint.</summary>
    public class Event
    {
        public static Event current { get; } = new Event();
        public EventType type => EventType.Repaint;
    }

    public class GUILayoutOption { }
    public static class GUILayout
    {
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => Label(text, options);
        public static void Label(string text, params GUILayoutOption[] options) =>
            Engine.Drawn.Add(new GUIElement { Kind = "Label", Text = text ?? "" });
    }
}
