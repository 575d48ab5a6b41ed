// Stand-in for the Unity engine (GUIElement, GUITexture, GUIText and the immediate-mode GUI used in OnGUI).
// Not Unity itself: nothing is drawn; buttons answer the host's pointer, drawing calls are counted.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public class GUIElement : Behaviour
    {
        // Screen rectangle in pixels (y up from the bottom), as Unity lays out the element.
        public virtual Rect GetScreenRect() => new Rect(0, 0, 0, 0);
        public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
        public bool HitTest(Vector3 screenPosition, Camera camera) => HitTest(screenPosition);
    }

    public class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset { get; set; }

        // Centred on transform.position (viewport 0..1), size localScale times the screen, plus pixelInset.
        public override Rect GetScreenRect()
        {
            var p = transform.position; var s = transform.localScale; var i = pixelInset;
            float w = s.x * Screen.width, h = s.y * Screen.height;
            return new Rect(p.x * Screen.width - w / 2 + i.x, p.y * Screen.height - h / 2 + i.y, w + i.width, h + i.height);
        }
        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            base.CopyFrom(src, map);
            var g = (GUITexture)src; texture = g.texture; color = g.color; pixelInset = g.pixelInset;
        }
    }

    public class GUIText : GUIElement
    {
        Material _material;
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public Vector2 pixelOffset { get; set; }
        public Material material { get => _material ?? (_material = new Material { name = "Font Material" }); set => _material = value; }

        // Rough text bounds: upper-left anchored at transform.position, 0.6 em per character.
        public override Rect GetScreenRect()
        {
            var p = transform.position; float size = fontSize > 0 ? fontSize : 16f;
            var lines = (text ?? "").Split('\n'); int longest = 0;
            foreach (var l in lines) longest = Math.Max(longest, l.Length);
            float w = longest * size * 0.6f, h = lines.Length * size * lineSpacing;
            return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y - h, w, h);
        }
        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            base.CopyFrom(src, map);
            var g = (GUIText)src;
            text = g.text; color = g.color; font = g.font; fontSize = g.fontSize; fontStyle = g.fontStyle; lineSpacing = g.lineSpacing;
            pixelOffset = g.pixelOffset; _material = g._material == null ? null : new Material(g._material);
        }
    }

    public class GUIStyle
    {
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
    }

    public class GUISkin : Object
    {
        public Font font { get; set; }
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle textArea { get; set; } = new GUIStyle();
        public GUIStyle textField { get; set; } = new GUIStyle();
    }

    public static class GUI
    {
        static GUISkin _skin;
        public static GUISkin skin { get => _skin ?? (_skin = new GUISkin { name = "GameSkin" }); set => _skin = value; }
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        // Host-visible record of what OnGUI drew this frame.
        public static int DrawCalls { get; private set; }

        static bool Clicked(Rect r)
        {
            if (!enabled || !Engine.inGUI || !Input.GetMouseButtonUp(0)) return false;
            var m = Input.mousePosition;
            var p = matrix.inverse.MultiplyPoint3x4(new Vector3(m.x, Screen.height - m.y, 0));
            return r.Contains(new Vector2(p.x, p.y));
        }
        public static bool Button(Rect position, Texture image) { DrawCalls++; return Clicked(position); }
        public static bool Button(Rect position, string text) { DrawCalls++; return Clicked(position); }
        public static string TextArea(Rect position, string text) { DrawCalls++; return text; }
        public static string TextArea(Rect position, string text, int maxLength) { DrawCalls++; return text; }
        public static string TextField(Rect position, string text) { DrawCalls++; return text; }
        public static void Label(Rect position, string text) => DrawCalls++;
        public static void Label(Rect position, Texture image) => DrawCalls++;
        public static void DrawTexture(Rect position, Texture image) => DrawCalls++;

        internal static void BeginFrame() => DrawCalls = 0;
        internal static void BeginOnGUI()
        {
            matrix = Matrix4x4.identity; color = Color.white; backgroundColor = Color.white; contentColor = Color.white; enabled = true; depth = 0;
        }
        internal static void Reset() { BeginOnGUI(); _skin = null; DrawCalls = 0; }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            var p = new Vector3(pivotPoint.x, pivotPoint.y, 0);
            GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
            var p = new Vector3(pivotPoint.x, pivotPoint.y, 0);
            GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, new Vector3(scale.x, scale.y, 1)) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }
}
