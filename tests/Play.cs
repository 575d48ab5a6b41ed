// Drives the game as a player would: a level loaded afresh with cleared PlayerPrefs and the game's statics
// back at their first values, pointer presses over buttons, frames through the engine stand-in.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share statics, PlayerPrefs and one engine, hence the assembly attribute that turns off
/// parallel tests.
/// </summary>
public static class Play
{
    /// <summary>
    /// One folder per test process, so separate runs never share saved prefs.
    /// </summary>
    static readonly string Root = Path.Combine(Path.GetTempPath(), "footlol-tests-" + Environment.ProcessId);
    static int runs;

    // Loads level n as the game would reach it; setup runs after the reset, before the load.
    public static void Level(int n, Action setup = null)
    {
        Engine.Reset();
        PhotonServer.Reset();
        HeroCraft.SDK.Core.Reset();
        // A new subfolder per load, so nothing saved by an earlier level is read back.
        PlayerPrefs.Folder = Path.Combine(Root, (++runs).ToString());
        PlayerPrefs.DeleteAll();
        // Every mutable static of the game's assembly goes back to its type's default, then the
        // static constructor reruns to restore field initializers. Readonly fields are left to
        // that rerun.
        foreach (var type in typeof(AWE).Assembly.GetTypes())
        {
            // Static fields of an open generic type cannot be read or set.
            if (type.IsGenericTypeDefinition) continue;
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (type.TypeInitializer != null) Rerun(type.TypeInitializer);
        }
        Scenes.Register();
        setup?.Invoke();
        Application.LoadLevel(n);
        // One frame, so the level's objects have started before any test step.
        Engine.Frame();
    }

    // ConstructorInfo.Invoke does not run an already-run type initializer again; a direct call does.
    static void Rerun(ConstructorInfo cctor)
    {
        // Built in the constructor's module with visibility checks skipped, so the private type
        // initializer can be called.
        var dm = new System.Reflection.Emit.DynamicMethod("rerun", null, Type.EmptyTypes, cctor.Module, true);
        var il = dm.GetILGenerator();
        il.Emit(System.Reflection.Emit.OpCodes.Call, cctor);
        il.Emit(System.Reflection.Emit.OpCodes.Ret);
        ((Action)dm.CreateDelegate(typeof(Action)))();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    public static void Seconds(float seconds) => Engine.Run(seconds);

    // Presses and releases the pointer over a GUI element (its transform holds its viewport position).
    public static void Click(Component element)
    {
        var p = element.transform.position;
        // The position is a 0..1 viewport fraction: on an 800-wide screen, x 0.25 presses at 200.
        ClickAt(p.x * Screen.width, p.y * Screen.height);
    }

    public static void ClickAt(float x, float y)
    {
        // Down in one frame and up in the next, so both press and release are seen.
        Input.SetPointer(x, y, true);
        Engine.Frame();
        Input.SetPointer(x, y, false);
        Engine.Frame();
    }

    /// <summary>
    /// Null when no such object exists.
    /// </summary>
    public static T Find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

    public static GameObject Find(string name) => GameObject.Find(name);

    public static void NoErrors() => Assert.Empty(Engine.Errors);
}
