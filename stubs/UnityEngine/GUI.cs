// Stand-in for the Unity engine (GUIElement, GUITexture, GUIText and the immediate-mode GUI used in OnGUI).
// Not Unity itself: nothing is drawn; buttons answer the host's pointer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle { Normal = 0 }

    public class GUIElement : Behaviour
    {
        // Screen rectangle in pixels (y up from the bottom), as Unity lays out the element.
        public virtual Rect GetScreenRect() => new Rect(0, 0, 0, 0);
        public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
    }

    public class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        // Centred on transform.position (viewport 0..1), size localScale times the screen.
        public override Rect GetScreenRect()
        {
            var p = transform.position; var s = transform.localScale;
            float w = s.x * Screen.width, h = s.y * Screen.height;
            return new Rect(p.x * Screen.width - w / 2, p.y * Screen.height - h / 2, w, h);
        }
        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            var g = (GUITexture)src; texture = g.texture; color = g.color;
        }
    }

    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public FontStyle fontStyle { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public Material material { get; set; }

        // Rough text bounds at the default font size (16 px): upper-left anchored at transform.position, 0.6 em per character.
        public override Rect GetScreenRect()
        {
            const float size = 16f;
            var p = transform.position;
            var lines = (text ?? "").Split('\n'); int longest = 0;
            foreach (var l in lines) longest = Math.Max(longest, l.Length);
            float w = longest * size * 0.6f, h = lines.Length * size * lineSpacing;
            return new Rect(p.x * Screen.width, p.y * Screen.height - h, w, h);
        }
        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            var g = (GUIText)src;
            text = g.text; color = g.color; fontStyle = g.fontStyle; lineSpacing = g.lineSpacing; material = g.material;
        }
    }

    public class GUIStyle
    {
        public Font font { get; set; }
        public int fontSize { get; set; }
    }

    public class GUISkin : Object
    {
        public GUIStyle textArea { get; } = new GUIStyle();
    }

    public static class GUI
    {
        static GUISkin _skin;
        public static GUISkin skin => _skin ?? (_skin = new GUISkin { name = "GameSkin" });
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        static bool Clicked(Rect r)
        {
            // A release of the left button over the rect counts as a click even if the press began
            // elsewhere, unlike Unity, whose GUI.Button also needs the press to have started on
            // that button.
            if (!enabled || !Engine.inGUI || !Input.GetMouseButtonUp(0)) return false;
            var m = Input.mousePosition;
            var p = matrix.inverse.MultiplyPoint3x4(new Vector3(m.x, Screen.height - m.y, 0));
            return r.Contains(new Vector2(p.x, p.y));
        }
        public static bool Button(Rect position, Texture image) => Clicked(position);
        /// <summary>
        /// The text comes back unchanged because no typing reaches this stub, and maxLength is
        /// ignored. In Unity the returned string carries the user's edits.
        /// </summary>
        public static string TextArea(Rect position, string text) => text;
        public static string TextArea(Rect position, string text, int maxLength) => text;
        public static void DrawTexture(Rect position, Texture image) { }

        internal static void BeginOnGUI()
        {
            matrix = Matrix4x4.identity; enabled = true;
        }
        internal static void Reset() { BeginOnGUI(); _skin = null; }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            var p = new Vector3(pivotPoint.x, pivotPoint.y, 0);
            GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }
}
