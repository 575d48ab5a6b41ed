// The host's part: what Unity's scene files would hold, built in code. Each level is a method of this
// partial class (one file per level or part of a level); this file registers them and holds the helpers
// that make objects, the AWE widgets and blank placeholders for art and sound.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Every use of Blank and Silence shares one instance. Blanks, by contrast, makes distinct
    /// textures.
    /// </summary>
    public static readonly Texture Blank = new Texture2D(4, 4);
    public static readonly AudioClip Silence = new AudioClip();

    /// <summary>
    /// These indices are the ones Application.LoadLevel takes. Program loads 0 unless given
    /// another.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterLevel(0, "Logos", Logos);
        Engine.RegisterLevel(1, "MainMenu", MainMenu);
        Engine.RegisterLevel(2, "Map", Map);
        Engine.RegisterLevel(3, "Match", Match);
        Engine.RegisterLevel(4, "Credits", Credits);
    }

    public static GameObject Obj(string name, Transform parent = null, string tag = null)
    {
        var g = new GameObject(name);
        // The parent is set first and the tag second. No position is set here.
        if (parent != null) g.transform.parent = parent;
        if (tag != null) g.tag = tag;
        return g;
    }

    public static GameObject Obj(string name, Vector3 position, Transform parent = null, string tag = null)
    {
        var g = Obj(name, parent, tag);
        // Sets the world position after parenting.
        g.transform.position = position;
        return g;
    }

    public static T Add<T>(string name, Transform parent = null, string tag = null) where T : Component
    {
        return Obj(name, parent, tag).AddComponent<T>();
    }

    // An object that is not in the scene, for Instantiate.
    public static GameObject Prefab(GameObject g)
    {
        // Marks the object as a prefab and returns that same object, so the caller can keep adding
        // components to it.
        Engine.MakePrefab(g);
        return g;
    }

    // The framework object every level holds (it keeps itself across levels, one instance).
    public static AWE Awe()
    {
        // Each call adds a new AWE object to the level being built.
        return Add<AWE>("AWE");
    }

    public static AWE_window Window(string name, Transform parent = null, bool visible = false)
    {
        // Every window is enabled, and visibility defaults to hidden.
        var w = Add<AWE_window>(name, parent);
        w.isVisible = visible;
        w.isEnable = true;
        return w;
    }

    static AWE_gui Gui(string name, Transform parent, bool visible)
    {
        var g = Obj(name, parent);
        // Every button and image starts with the Blank texture and a 0.5 grey colour.
        g.AddComponent<GUITexture>().texture = Blank;
        var gui = g.AddComponent<AWE_gui>();
        gui.Visible = visible;
        gui.OriginalColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        return gui;
    }

    public static AWE_guiProc_button Button(string name, Transform parent, float alignHorizontal, float alignVertical, bool visible = true, bool enabled = true, float width = 0.1f, float height = 0.1f)
    {
        // Width and height are percentages, defaulting to 0.1 each.
        var b = Gui(name, parent, visible).gameObject.AddComponent<AWE_guiProc_button>();
        b.alignHorizontal = alignHorizontal;
        b.alignVertical = alignVertical;
        b.PercentWidth = width;
        b.PercentHeight = height;
        b.Enabled = enabled;
        return b;
    }

    public static AWE_guiProc_image Image(string name, Transform parent, float alignHorizontal = 0, float alignVertical = 0, bool visible = true)
    {
        // Images get no size; only their alignment is set.
        var i = Gui(name, parent, visible).gameObject.AddComponent<AWE_guiProc_image>();
        i.alignHorizontal = alignHorizontal;
        i.alignVertical = alignVertical;
        return i;
    }

    public static AWE_guiProcText Text(string name, Transform parent, string text = " ", float alignHorizontal = 0, float alignVertical = 0)
    {
        var g = Obj(name, parent);
        // The GUIText and every TextLANG slot get the same string.
        g.AddComponent<GUIText>().text = text;
        var t = g.AddComponent<AWE_guiProcText>();
        for (int i = 0; i < t.TextLANG.Length; i++) t.TextLANG[i] = text;
        t.alignHorizontal = alignHorizontal;
        t.alignVertical = alignVertical;
        return t;
    }

    public static AWE_guiProcTextBar TextBar(string name, Transform parent, string text = "")
    {
        var t = Add<AWE_guiProcTextBar>(name, parent);
        t.text = text;
        t.Enabled = true;
        // Each text bar gets its own font and font material.
        t.SetFont = new Font();
        t.SetFontMaterial = new Material();
        return t;
    }

    public static T[] Fill<T>(int count, Func<int, T> make)
    {
        var a = new T[count];
        // make is called in index order, so widgets it creates become children in that order. A
        // count of 0 gives an empty array.
        for (int i = 0; i < count; i++) a[i] = make(i);
        return a;
    }

    public static Texture[] Blanks(int count)
    {
        // The cast makes T Texture, so the result is a Texture[] of distinct 4×4 textures.
        return Fill(count, i => (Texture)new Texture2D(4, 4));
    }
}
