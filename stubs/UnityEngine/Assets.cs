// Stand-in for the Unity engine (assets: Texture, Texture2D, Material, Mesh, Font, AudioClip; and WWW).
// Not Unity itself: nothing is rendered, decoded or heard; the objects keep the values set on them.

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    // Keeps the main colour, texture and texture offset; other named shader properties are not kept.
    public class Material : Object
    {
        public Material() { }
        public Material(Material source)
        {
            name = source.name; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
        }
        internal override Object CloneAsset() => new Material(this) { name = name + "(Clone)" };

        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public void SetColor(string propertyName, Color color) { if (propertyName == "_Color") this.color = color; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
    }

    public class Mesh : Object { }

    public class Font : Object
    {
        public Material material { get; set; }
    }

    public class AudioClip : Object { }

    // Loads nothing: there is no network, and nothing reads what a file would hold.
    public class WWW
    {
        public WWW(string url) { }
        public void LoadImageIntoTexture(Texture2D tex) { }
    }
}
