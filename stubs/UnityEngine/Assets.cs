// Stand-in for the Unity engine (assets: Texture, Texture2D, Material, Mesh, Font, AudioClip; and WWW).
// Not Unity itself: nothing is rendered, decoded or heard; the objects keep the values set on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public void Apply() { }
        // Reads the size from a PNG header; other formats keep the current size.
        internal void LoadBytes(byte[] data)
        {
            if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
        }
        public bool LoadImage(byte[] data) { LoadBytes(data); return data != null && data.Length > 0; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
        }
        internal override Object CloneAsset() => new Material(this) { name = name + "(Clone)" };

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
        public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
        public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out var t) ? t : null;
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out var o) ? o : Vector2.zero;
        public void SetTextureScale(string propertyName, Vector2 scale) => scales[propertyName] = scale;
        public Vector2 GetTextureScale(string propertyName) => scales.TryGetValue(propertyName, out var s) ? s : Vector2.one;
        public bool HasProperty(string propertyName) => true;
    }

    public class Mesh : Object { }

    public class Font : Object
    {
        public Material material { get; set; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class WWW
    {
        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                var path = url.Substring(7);
                if (File.Exists(path)) bytes = File.ReadAllBytes(path);
                else error = "Couldn't open file " + path;
            }
            else error = "Could not resolve host: no network in this stand-in";
            isDone = true;
        }
        public string url { get; }
        public bool isDone { get; }
        public float progress => isDone ? 1f : 0f;
        public string error { get; }
        public byte[] bytes { get; } = new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadBytes(bytes); return t; } }
        public void LoadImageIntoTexture(Texture2D tex) { if (bytes.Length > 0) tex.LoadBytes(bytes); }
        public void Dispose() { }
    }
}
