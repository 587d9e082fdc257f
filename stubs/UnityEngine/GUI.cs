// Stand-in for Unity's immediate-mode GUI (IMGUI) in UnityEngine.dll. No renderer: each control
// drawn in a frame is recorded for the host to print; a button answers the host's click of that
// frame, and a text control gains the text that the host types.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin;

        /// <summary>The controls of the current frame, in drawing order.</summary>
        public static List<GUIControl> drawn = new List<GUIControl>();

        /// <summary>The screen point clicked in this frame, top left being 0 0, if any.</summary>
        public static Vector3? click;

        /// <summary>Text typed in this frame; the first text control drawn takes it.</summary>
        public static string typed;

        static string nextName;
        static string focusName;
        static string focusedName;

        /// <summary>
        /// Called by the host before each frame's OnGUI calls.
        /// </summary>
        public static void BeginFrame()
        {
            drawn.Clear();
        }

        static GUIControl Draw(string kind, Rect rect, string text)
        {
            GUIControl control = new GUIControl { kind = kind, rect = rect, text = text, name = nextName };
            nextName = null;
            drawn.Add(control);
            return control;
        }

        public static void Box(Rect position, string text)
        {
            Draw("Box", position, text);
        }

        public static void Label(Rect position, string text)
        {
            Draw("Label", position, text);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Draw("Texture", position, image.name);
        }

        public static bool Button(Rect position, string text)
        {
            Draw("Button", position, text);
            return click.HasValue && position.x <= click.Value.x && click.Value.x < position.x + position.width && position.y <= click.Value.y && click.Value.y < position.y + position.height;
        }

        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            // Unity draws the content with the given style, but this stub ignores the style. It
            // records one caption only: "image " plus the image name when there is an image, or
            // else the text.
            return Button(position, content.image ? "image " + content.image.name : content.text);
        }

        /// <summary>
        /// A text control: it takes the keyboard focus when it is the one named in FocusControl.
        /// </summary>
        internal static string TextControl(string kind, Rect position, string text, int maxLength)
        {
            GUIControl control = Draw(kind, position, text);
            control.editor = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), drawn.Count);
            if (control.name != null && control.name == focusName)
            {
                GUIUtility.keyboardControl = drawn.Count;
                focusedName = control.name;
            }
            if (typed != null)
            {
                // Typed text is appended at the end and cut to maxLength, whereas Unity inserts it
                // at the cursor and replaces any selection.
                control.text = (text + typed).Substring(0, Math.Min(text.Length + typed.Length, maxLength));
                control.editor.hasSelection = false;
                typed = null;
            }
            return control.text;
        }

        public static string TextField(Rect position, string text)
        {
            return TextControl("TextField", position, text, int.MaxValue);
        }

        public static string TextArea(Rect position, string text)
        {
            return TextControl("TextArea", position, text, int.MaxValue);
        }

        public static void SetNextControlName(string name)
        {
            nextName = name;
        }

        public static void FocusControl(string name)
        {
            focusName = name;
        }

        public static string GetNameOfFocusedControl()
        {
            return focusedName ?? string.Empty;
        }
    }

    /// <summary>
    /// One control drawn in a frame, as the host prints it.
    /// </summary>
    public class GUIControl
    {
        public string kind;
        public Rect rect;
        public string text;
        public string name;
        public TextEditor editor;

        public override string ToString()
        {
            return string.Format("{0} ({1}, {2}, {3}, {4}){5} {6}{7}", kind, rect.x, rect.y, rect.width, rect.height, name == null ? string.Empty : " " + name, text, editor != null && editor.hasSelection && name == GUI.GetNameOfFocusedControl() ? " [selected]" : string.Empty);
        }
    }

    public class GUILayoutOption
    {
    }

    /// <summary>
    /// Layout controls have no rectangle here: they are recorded at 0 0.
    /// </summary>
    public static class GUILayout
    {
        /// <summary>
        /// Style and layout options are ignored here, whereas Unity's GUILayout uses them to size
        /// and draw the area.
        /// </summary>
        public static string TextArea(string text, params GUILayoutOption[] options)
        {
            return GUI.TextControl("TextArea", new Rect(), text, int.MaxValue);
        }

        public static string TextArea(string text, int maxLength, params GUILayoutOption[] options)
        {
            return GUI.TextControl("TextArea", new Rect(), text, maxLength);
        }

        public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.TextControl("TextArea", new Rect(), text, int.MaxValue);
        }

        public static string TextArea(string text, int maxLength, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.TextControl("TextArea", new Rect(), text, maxLength);
        }
    }

    public static class GUIUtility
    {
        public static int keyboardControl;

        static Dictionary<int, object> states = new Dictionary<int, object>();

        public static object GetStateObject(Type type, int controlID)
        {
            object state;
            if (!states.TryGetValue(controlID, out state))
            {
                state = Activator.CreateInstance(type);
                states[controlID] = state;
            }
            return state;
        }
    }

    public class TextEditor
    {
        public bool hasSelection;

        public void SelectAll()
        {
            hasSelection = true;
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;

        public GUIStyle GetStyle(string styleName)
        {
            return Array.Find(customStyles, s => s.name == styleName);
        }
    }

    public class GUIStyle
    {
        public string name;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1); }
        }

        public static Color black
        {
            get { return new Color(0, 0, 0); }
        }

        public static Color red
        {
            get { return new Color(1, 0, 0); }
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class GUIContent
    {
        public string text;
        public Texture image;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public int width;
        public int height;
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        /// <summary>
        /// This is empty in the stub; in Unity, Apply uploads the pixels set by SetPixel to the
        /// GPU.
        /// </summary>
        public void Apply()
        {
        }
    }
}
