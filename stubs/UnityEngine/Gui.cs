// Stand-in of the Unity engine (UnityEngine): the immediate GUI; every call is written to the frame's screen list.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only three anchors exist here, so their numbers differ from Unity's TextAnchor, which has
    /// nine values starting at UpperLeft.
    /// </summary>
    public enum TextAnchor
    {
        MiddleLeft,
        MiddleCenter,
        MiddleRight
    }

    public sealed class GUIStyleState
    {
        public Color textColor = Color.white;
    }

    public sealed class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public Vector2 contentOffset;
        public GUIStyleState normal = new GUIStyleState();
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    /// <summary>One GUI call of a frame: its kind, its text or texture name, and its rect on the screen.</summary>
    public sealed class GuiEntry
    {
        public readonly string kind, text;
        public readonly Rect rect;

        internal GuiEntry(string kind, string text, Rect rect) { this.kind = kind; this.text = text; this.rect = rect; }

        public override string ToString() { return kind + " \"" + text + "\" " + rect; }
    }

    public static class GUI
    {
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        static Vector2 origin;

        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;

        internal static void Reset()
        {
            groups.Clear();
            origin = Vector2.zero;
        }

        /// <summary>
        /// Only moves the origin that later rects are offset by; unlike Unity, nothing drawn inside
        /// the group is clipped to its rect.
        /// </summary>
        public static void BeginGroup(Rect position)
        {
            groups.Push(origin);
            origin = origin + new Vector2(position.x, position.y);
        }

        public static void EndGroup() { origin = groups.Pop(); }

        public static void Label(Rect position, string text) { Record("Label", text, position); }
        public static void DrawTexture(Rect position, Texture2D image) { Record("Texture", NameOf(image), position); }
        /// <summary>
        /// Unity's button reacts to mouse events over frames; here it is pressed within the call
        /// itself when the host's stored click point falls inside it.
        /// </summary>
        public static bool Button(Rect position, string text) { return Press(text, position); }

        internal static string NameOf(Texture2D image) { return image == null ? string.Empty : image.name; }

        internal static Rect Record(string kind, string text, Rect position)
        {
            Rect onScreen = new Rect(origin.x + position.x, origin.y + position.y, position.width, position.height);
            Engine.drawing.Add(new GuiEntry(kind, text, onScreen));
            return onScreen;
        }

        /// <summary>A button is pressed when the host's click falls in it; the first such button takes the click.</summary>
        internal static bool Press(string text, Rect position)
        {
            Rect onScreen = Record("Button", text, position);
            if (Engine.click.HasValue && onScreen.Contains(Engine.click.Value) && Engine.OnScreen(onScreen))
            {
                Engine.click = null;
                return true;
            }
            return false;
        }
    }

    public sealed class GUILayoutOption
    {
        internal readonly bool isWidth;
        internal readonly float value;

        internal GUILayoutOption(bool isWidth, float value) { this.isWidth = isWidth; this.value = value; }
    }

    /// <summary>
    /// Lays out in one pass: each item follows the one before it, left to right in a horizontal group and
    /// top to bottom in a vertical one; a size not given is 0 and flexible space takes none.
    /// </summary>
    public static class GUILayout
    {
        sealed class Group
        {
            internal bool horizontal;
            internal float x, y, width, height;
        }

        static readonly Stack<Group> groups = new Stack<Group>();
        static Rect lastRect;

        internal static Rect LastRect { get { return lastRect; } }

        static Rect Next(float width, float height)
        {
            Group group = groups.Peek();
            Rect rect = group.horizontal ? new Rect(group.x + group.width, group.y, width, height) : new Rect(group.x, group.y + group.height, width, height);
            if (group.horizontal)
            {
                group.width += width;
                group.height = System.Math.Max(group.height, height);
            }
            else
            {
                group.height += height;
                group.width = System.Math.Max(group.width, width);
            }
            lastRect = rect;
            return rect;
        }

        static Rect Next(GUILayoutOption[] options)
        {
            float width = 0, height = 0;
            foreach (GUILayoutOption option in options)
            {
                if (option.isWidth)
                {
                    width = option.value;
                }
                else
                {
                    height = option.value;
                }
            }
            return Next(width, height);
        }

        static void Begin(bool horizontal)
        {
            Group group = new Group();
            group.horizontal = horizontal;
            if (groups.Count > 0)
            {
                Rect start = Next(0, 0);
                group.x = start.x;
                group.y = start.y;
            }
            groups.Push(group);
        }

        static void End()
        {
            Group group = groups.Pop();
            if (groups.Count > 0)
            {
                Next(group.width, group.height);
            }
        }

        public static void BeginArea(Rect screenRect)
        {
            GUI.BeginGroup(screenRect);
            Begin(false);
        }

        public static void EndArea()
        {
            End();
            GUI.EndGroup();
        }

        public static void BeginHorizontal() { Begin(true); }
        public static void EndHorizontal() { End(); }
        public static void BeginVertical() { Begin(false); }
        public static void EndVertical() { End(); }
        /// <summary>
        /// Empty here, so it adds no gap; in Unity it takes up the group's leftover space and
        /// pushes the next items to the far side.
        /// </summary>
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { Next(groups.Peek().horizontal ? pixels : 0, groups.Peek().horizontal ? 0 : pixels); }

        public static GUILayoutOption Width(float width) { return new GUILayoutOption(true, width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(false, height); }

        public static void Box(Texture2D image, params GUILayoutOption[] options) { GUI.Record("Box", GUI.NameOf(image), Next(options)); }
        public static bool Button(Texture2D image, params GUILayoutOption[] options) { return GUI.Press(GUI.NameOf(image), Next(options)); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("Label", text, Next(options)); }
        public static void Label(Texture2D image, params GUILayoutOption[] options) { GUI.Record("Texture", GUI.NameOf(image), Next(options)); }
    }

    public static class GUILayoutUtility
    {
        /// <summary>The rect of the last item laid out.</summary>
        public static Rect GetLastRect() { return GUILayout.LastRect; }
    }
}
