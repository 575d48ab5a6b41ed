// The match level's decor as the example builds it: the hopping spectators (A_public), the 3D cursor over the
// pitch (PlaneIntersect), and the particle effects that remove themselves (AutoDestroyPFX).
using System.Linq;
using UnityEngine;
using Xunit;

public class DecorTests
{
    [Fact]
    public void SpectatorsHopAndLandBackOnTheirHeight()
    {
        // Each spectator's height is sampled once at the start and after each of 90 frames, 91
        // values in all.
        Play.Level(3);
        var fans = Object.FindObjectsOfType(typeof(A_public)).Select(o => ((A_public)o).transform).ToArray();
        Assert.NotEmpty(fans);
        var heights = fans.Select(t => new System.Collections.Generic.List<float> { t.position.y }).ToArray();
        for (int f = 0; f < 90; f++)
        {
            Engine.Frame();
            for (int i = 0; i < fans.Length; i++) heights[i].Add(fans[i].position.y);
        }
        foreach (var ys in heights)
        {
            // Its height in the stands is where it rests between hops: it hops up and lands back exactly there.
            float ground = ys.Min();
            // IndexOf takes the first highest sample. The lowest value must come back at or after
            // it, compared exactly, and appear in more than 10 samples, so a hop of 0.005 to 0.03
            // lands on the same float it started from.
            int peak = ys.IndexOf(ys.Max());
            Assert.InRange(ys[peak] - ground, 0.005f, 0.03f);
            Assert.Contains(ground, ys.Skip(peak));
            Assert.True(ys.Count(y => y == ground) > 10);
        }
        Play.NoErrors();
    }

    [Fact]
    public void FlagsWaveThroughTheirFramesFromDifferentStarts()
    {
        Play.Level(3);
        var flags = Object.FindObjectsOfType(typeof(Flagger)).Cast<Flagger>().ToArray();
        Assert.Equal(4, flags.Length);
        // Two frames first, then 60 more. At 30 frames a second those 60 frames are 2 s, or 50
        // steps at 25 a second, which is more than the 38 meshes, so every flag shows all of them.
        Play.Frames(2);
        var seen = flags.Select(f => new System.Collections.Generic.HashSet<Mesh>()).ToArray();
        for (int f = 0; f < 60; f++)
        {
            Engine.Frame();
            for (int i = 0; i < flags.Length; i++) seen[i].Add(flags[i].GetComponent<MeshFilter>().mesh);
        }
        // 25 frames a second through the 38 meshes, each flag from its own random frame.
        Assert.All(seen, s => Assert.Equal(38, s.Count));
        // Each flag's current mesh is looked up in its Anim array; at least two flags must be at
        // different indices.
        Assert.True(flags.Select(f => System.Array.IndexOf(f.Anim, f.GetComponent<MeshFilter>().mesh)).Distinct().Count() > 1);
        Play.NoErrors();
    }

    [Fact]
    public void TheCursorFollowsThePointerAndStaysOnThePitch()
    {
        Play.Level(3);
        var cursor = Play.Find<PlaneIntersect>().transform;
        float height = cursor.position.y;
        // A target off the pitch is held at its edge, x within ±1.42 and z within ±1.05, so (3,
        // -2) ends at (1.42, -1.05). The cursor keeps its height throughout.
        foreach (var (target, expected) in new[]
        {
            (new Vector3(0.5f, height, -0.3f), new Vector3(0.5f, height, -0.3f)),
            (new Vector3(3f, height, -2f), new Vector3(1.42f, height, -1.05f)),
            (new Vector3(-2.5f, height, 1.5f), new Vector3(-1.42f, height, 1.05f)),
        })
        {
            var screen = Camera.main.WorldToScreenPoint(target);
            Input.SetPointer(screen.x, screen.y, false);
            // Two frames let the cursor catch up with the pointer, and Cursor3D must then equal
            // its position exactly.
            Play.Frames(2);
            Assert.Equal(expected.x, cursor.position.x, 2);
            Assert.Equal(expected.y, cursor.position.y, 4);
            Assert.Equal(expected.z, cursor.position.z, 2);
            Assert.Equal(cursor.position, PlaneIntersect.Cursor3D);
        }
        Play.NoErrors();
    }

    /// <summary>
    /// Builds a particle effect of 0.3 s at height 0.1, with the self-removing component added
    /// after the particle settings.
    /// </summary>
    static GameObject Effect(bool loop, bool playOnAwake)
    {
        GameObject g = null;
        Engine.Build(() =>
        {
            g = Scenes.Obj("Effect", new Vector3(0, 0.1f, 0));
            var p = g.AddComponent<ParticleSystem>();
            p.loop = loop;
            p.duration = 0.3f;
            p.playOnAwake = playOnAwake;
            g.AddComponent<AutoDestroyPFX>();
        });
        return g;
    }

    [Fact]
    public void AnEmptyEffectWaitsHalfASecondAndALoopingOneStays()
    {
        Play.Level(3);
        var empty = Effect(false, false);
        var looping = Effect(true, true);
        // The effect that neither loops nor plays is still there at 0.45 s and gone by 0.6 s.
        Play.Seconds(0.45f);
        Assert.True(empty != null);
        Play.Seconds(0.15f);
        Assert.True(empty == null);
        // The looping effect must still exist 5 s later and still have live particles.
        Play.Seconds(5);
        Assert.True(looping != null);
        Assert.True(looping.GetComponent<ParticleSystem>().particleCount > 0);
        Play.NoErrors();
    }
}
